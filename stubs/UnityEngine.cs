// Stand-in for the Unity engine: only the types and members that the scripts in src/ and the start
// call, and, in Engine, the engine's own part that the start drives (scenes, frames, quitting).
// It prints sounds, animator calls, opened URLs and loaded scenes as they happen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	
	public class Object {
		public virtual string name { get; set; }
		
		/// <summary>
		/// Only a component is removed, at once; a GameObject passed here stays, unlike Unity,
		/// which destroys either kind after the current frame.
		/// </summary>
		public static void Destroy (Object obj) {
			Component c = obj as Component;
			if (c != null) c.gameObject.components.Remove(c);
		}
		
		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.Components<T>().ToArray();
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}
	
	public class Behaviour : Component {
		public bool enabled = true;
	}
	
	public class MonoBehaviour : Behaviour {
		internal bool started;
		
		public void StartCoroutine (IEnumerator routine) {
			Engine.Advance(new Engine.Routine { owner = this, routine = routine });
		}
	}
	
	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; }
		
		// made in the current scene, active
		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		
		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		
		public void SetActive (bool value) {
			activeSelf = value;
			if (!value) Engine.routines.RemoveAll(r => r.owner.gameObject == this);
		}
		
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}
	}
	
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		
		// euler angles in degrees, about the object's own axes
		public void Rotate (Vector3 eulers) {
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float s) { return new Vector3(a.x * s, a.y * s, a.z * s); }
		
		internal static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		/// <summary>
		/// A zero vector gives NaN parts here, unlike Unity, which returns the zero vector.
		/// </summary>
		internal Vector3 normalized { get { return this * (1f / MathF.Sqrt(x * x + y * y + z * z)); } }
	}
	
	public struct Vector2 {
		public float x, y;
		
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}
	
	public struct Quaternion {
		public float x, y, z, w;
		
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		
		internal static Quaternion Axis (float degrees, float x, float y, float z) {
			float s = MathF.Sin(degrees * MathF.PI / 360f);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(degrees * MathF.PI / 360f));
		}
		
		// degrees about z, then x, then y
		public static Quaternion Euler (float x, float y, float z) {
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}
		
		// the rotation that turns +z onto forward with +y kept up, from its matrix (columns r, u, f)
		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross(new Vector3(0, 1, 0), f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			return new Quaternion(
				MathF.CopySign(MathF.Sqrt(MathF.Max(0, 1 + r.x - u.y - f.z)) / 2, u.z - f.y),
				MathF.CopySign(MathF.Sqrt(MathF.Max(0, 1 - r.x + u.y - f.z)) / 2, f.x - r.z),
				MathF.CopySign(MathF.Sqrt(MathF.Max(0, 1 - r.x - u.y + f.z)) / 2, r.y - u.x),
				MathF.Sqrt(MathF.Max(0, 1 + r.x + u.y + f.z)) / 2);
		}
	}
	
	public struct Color {
		public float a;
	}
	
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;
		internal HashSet<Collider> touching = new HashSet<Collider>();
		
		public Quaternion rotation {
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}
	}
	
	// a box of the given size around its object's position
	public class Collider : Component {
		public Vector3 size;
		public bool isTrigger;
		
		internal bool Overlaps (Collider other) {
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs(d.x) <= (size.x + other.size.x) / 2 && Math.Abs(d.y) <= (size.y + other.size.y) / 2 && Math.Abs(d.z) <= (size.z + other.size.z) / 2;
		}
	}
	
	public class Collision {
		public GameObject gameObject;
	}
	
	/// <summary>
	/// Unity also has a Moved phase, which this stub lacks.
	/// </summary>
	public enum TouchPhase { Began, Stationary, Ended, Canceled }
	
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}
	
	public enum KeyCode { Space, LeftArrow, RightArrow }
	
	// the start sets the input before a frame; a press lasts that frame
	public static class Input {
		public static Touch[] touches = new Touch[0];
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouse;
		
		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Only button 0 can be down in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouse; }
		
		public static void PutTouch (float x) { touches = new Touch[] { new Touch { position = new Vector2(x, 0), phase = TouchPhase.Began } }; }
		public static void LiftTouch () { if (touches.Length > 0) touches[0].phase = TouchPhase.Ended; }
		public static void PressKey (KeyCode key) { keys.Add(key); }
		public static void Click () { mouse = true; }
		
		internal static void EndFrame () {
			touches = touches.Where(t => t.phase != TouchPhase.Ended).Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
			keys.Clear();
			mouse = false;
		}
	}
	
	public static class Screen {
		/// <summary>
		/// A fixed width here, unlike Unity, where it is the real screen's width in pixels.
		/// </summary>
		public static int width = 800;
	}
	
	public static class Random {
		static System.Random random = new System.Random();
		
		// max left out
		public static int Range (int min, int max) { return random.Next(min, max); }
	}
	
	// ints by key; Save writes them to path, read back on the next launch
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		internal static Dictionary<string, int> prefs;
		
		static Dictionary<string, int> Prefs () {
			if (prefs == null) {
				prefs = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return prefs;
		}
		
		public static int GetInt (string key) {
			int value;
			Prefs().TryGetValue(key, out value);
			return value;
		}
		
		public static void SetInt (string key, int value) { Prefs()[key] = value; }
		public static void Save () { File.WriteAllLines(path, Prefs().Select(p => p.Key + " " + p.Value)); }
	}
	
	public class ParticleSystem : Component {
		public bool isPlaying;
		
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}
	
	public class AudioClip : Object {
		public float length;
	}
	
	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { Console.WriteLine("sound: " + clip.name + " on " + name); }
	}
	
	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		
		public void SetTrigger (string trigger) { Console.WriteLine("animator: trigger " + trigger); }
		
		public void SetBool (string key, bool value) {
			bool old;
			bools.TryGetValue(key, out old);
			if (old != value) Console.WriteLine("animator: " + key + " " + value);
			bools[key] = value;
		}
	}
	
	public class WaitForSeconds {
		internal float seconds;
		
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	
	public class Texture : Object {
	}
	
	public class Material {
		public Texture mainTexture;
	}
	
	public class SkinnedMeshRenderer : Component {
		public Material material = new Material();
	}
	
	// an object of that name when Resources/name.* is beside the program, else null
	public static class Resources {
		public static T Load<T> (string name) where T : Object, new() {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0) return null;
			return new T { name = name };
		}
	}
	
	public static class Debug {
		public static void Log (object message) { Console.WriteLine("log: " + message); }
	}
	
	public static class Application {
		public static void LoadLevel (string name) { Engine.pending = name; }
		public static void OpenURL (string url) { Console.WriteLine("url: " + url); }
	}
	
	public static class Time {
		public static float deltaTime, time;
	}
	
	// The engine's own part: scenes made by the start's builders, the frame step and quitting.
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static string pending;
		static double now;
		
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public double at;
		}
		
		// a new launch: saved preferences read again, the clock, input and any pending load cleared
		public static void Launch (string name) {
			PlayerPrefs.prefs = null;
			Input.touches = new Touch[0];
			pending = null;
			now = 0;
			Time.time = 0;
			Load(name);
		}
		
		static void Load (string name) {
			objects.Clear();
			routines.Clear();
			scene = name;
			Console.WriteLine("scene: " + name);
			scenes[name]();
		}
		
		// one frame: Start, the input's handler, physics, Update, coroutines, LateUpdate, then a scene load
		public static void Step (float dt, Action input) {
			now += dt;
			Time.deltaTime = dt;
			Time.time = (float)now;
			Broadcast("Start");
			if (input != null) input();
			Physics(dt);
			Broadcast("Update");
			foreach (Routine r in routines.ToArray()) {
				if (routines.Contains(r) && now + 1e-6 >= r.at) Advance(r);
			}
			Broadcast("LateUpdate");
			Input.EndFrame();
			if (pending != null) {
				Load(pending);
				pending = null;
			}
		}
		
		public static void Quit () { Broadcast("OnApplicationQuit"); }
		
		internal static List<T> Components<T> () {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();
		}
		
		internal static void Advance (Routine r) {
			bool goesOn = r.routine.MoveNext() && r.owner.gameObject.activeSelf;
			routines.Remove(r);
			if (!goesOn) return;
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.at = now + (wait == null ? 0 : wait.seconds);
			routines.Add(r);
		}
		
		// Start to the scripts not started yet, any other message to those started
		static void Broadcast (string message) {
			foreach (MonoBehaviour b in Components<MonoBehaviour>()) {
				// Only activeSelf is checked, not the behaviour's enabled flag, so a disabled
				// script still gets Start and Update here, unlike Unity.
				if (!b.gameObject.activeSelf || b.started == (message == "Start")) continue;
				b.started = true;
				Send(b, message);
			}
		}
		
		// found by name, private methods too
		static void Send (MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
		
		static void Physics (float dt) {
			foreach (Rigidbody body in Components<Rigidbody>()) {
				if (body.useGravity) body.velocity.y -= 9.81f * dt;
				Transform t = body.transform;
				t.position = t.position + body.velocity * dt;
				Collider own = body.GetComponent<Collider>();
				List<MonoBehaviour> scripts = body.gameObject.components.OfType<MonoBehaviour>().ToList();
				foreach (Collider other in Components<Collider>()) {
					if (other == own) continue;
					if (!own.Overlaps(other)) {
						body.touching.Remove(other);
					}else if (other.isTrigger) {
						// Triggers get only OnTriggerStay, each frame of overlap, and only the
						// body's own scripts hear it; Unity also sends OnTriggerEnter and
						// OnTriggerExit, which this stub never does.
						foreach (MonoBehaviour b in scripts) Send(b, "OnTriggerStay", other);
					}else {
						// stops on it
						t.position = new Vector3(t.position.x, other.transform.position.y + (other.size.y + own.size.y) / 2, t.position.z);
						body.velocity = Vector3.zero;
						if (!body.touching.Add(other)) continue;
						foreach (MonoBehaviour b in scripts) Send(b, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
					}
				}
			}
		}
	}
}

namespace UnityEngine.UI {
	
	public class Text : Behaviour {
		public string text;
	}
	
	public class Image : Behaviour {
		public Color color = new Color { a = 1 };
	}
}

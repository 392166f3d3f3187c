// The start: it does the engine's part that the scene files would (makes the objects the scripts
// look up by name, sets the fields an inspector would, wires the buttons) and plays the scenes
// from typed commands, printing a short status after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// start is a static class, so the command table and the scene builders below share one set of
/// state for the whole run.
/// </summary>
public static class start {
	
	/// <summary>
	/// Seconds per frame for every command, so "wait 1" runs 50 frames and Time.time grows by 0.02
	/// each step.
	/// </summary>
	public const float frameTime = 0.02f;
	
	// what each button's onClick calls, by button name
	static Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	
	public static void Main () {
		launch();
		string line;
		// Reads commands until end of input; a typed quit returns at once, while end of input
		// sends quit itself so OnApplicationQuit still reaches the scripts.
		while ((line = Console.ReadLine()) != null) {
			if (!run(line)) return;
		}
		run("quit");
	}
	
	public static void launch () {
		// The builders must be registered before Launch, since loading a scene calls its builder
		// from Engine.scenes by name.
		Engine.scenes["menu"] = menu;
		Engine.scenes["game"] = game;
		Engine.Launch("menu");
	}
	
	public static void frame () { Engine.Step(frameTime, null); }
	
	// one command; false once it quits
	public static bool run (string line) {
		// Splitting drops repeated spaces; with one word arg is empty, which fails the number
		// parse and so every case guarded by it.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		float value;
		// Invariant culture keeps "0.3" a number whatever the machine's locale.
		bool number = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		KeyCode key;
		Action handler;
		switch (words.Length > 0 ? words[0] : "") {
			case "wait" when number:
				// Seconds are rounded to whole frames: "wait 2.98" gives 149 frames, and zero or
				// negative values run none.
				for (int i = (int)Math.Round(value / frameTime); i > 0; i--) frame();
				break;
			case "touch" when number:
				// The touch is Began for this frame and, until release, stays as a Stationary
				// touch in later frames.
				Input.PutTouch(value);
				frame();
				break;
			case "release":
				Input.LiftTouch();
				frame();
				break;
			case "key" when Enum.TryParse(arg, out key):
				Input.PressKey(key);
				frame();
				break;
			case "click":
				Input.Click();
				frame();
				break;
			// A press needs both a handler registered by this scene's builder and an active object
			// of that name; the handler runs inside the frame, after Start and before physics and
			// Update.
			case "press" when buttons.TryGetValue(arg, out handler) && GameObject.Find(arg) != null:
				Engine.Step(frameTime, handler);
				break;
			// Reached when the guard above fails; nothing is stepped and no status is printed.
			case "press":
				Console.WriteLine("no button " + arg);
				return true;
			case "quit":
				// Returning false stops Main's loop.
				Engine.Quit();
				return false;
			default:
				Console.WriteLine("unknown command: " + line);
				return true;
		}
		// Printed only after commands that stepped a frame.
		status();
		return true;
	}
	
	static void status () {
		// Each part falls back when its object is missing or inactive: ball and shirt print "-"
		// and splash prints "gone", as in the menu, where no ball is built and the status reads
		// "ball -".
		GameObject ball = GameObject.Find("ball"), shirt = GameObject.Find("Cube_001"), splash = GameObject.Find("splash");
		Texture texture = shirt == null ? null : shirt.GetComponent<SkinnedMeshRenderer>().material.mainTexture;
		Image image = splash == null ? null : splash.GetComponent<Image>();
		// Only enabled Text components are listed, each as name:text, in the order their objects
		// were made.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0} t={1:0.00}] {2} | reset {3} | ball {4} | shirt {5} | splash {6}",
			Engine.scene, Time.time,
			string.Join(" ", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => t.name + ":" + t.text)),
			GameObject.Find("reset") != null ? "shown" : "hidden",
			ball == null ? "-" : ball.transform.position.y.ToString("0.00", CultureInfo.InvariantCulture),
			texture == null ? "-" : texture.name,
			image == null ? "gone" : image.color.a.ToString("0.00", CultureInfo.InvariantCulture)));
	}
	
	static GameObject make (string name, float x, float y, float z) {
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y, z);
		return obj;
	}
	
	static AudioClip clip (string name, float length) { return new AudioClip { name = name, length = length }; }
	
	static Text text (string name, string value) {
		Text t = new GameObject(name).AddComponent<Text>();
		t.text = value;
		return t;
	}
	
	static exitButton exitBT (string name, string levelName, string url) {
		exitButton bt = new GameObject(name).AddComponent<exitButton>();
		bt.levelName = levelName;
		bt.url = url;
		bt.click = clip("click", 0.3f);
		buttons[name] = bt.exitToMenu;
		return bt;
	}
	
	// a trigger box across the ball's fall; they are stacked so that each can be reached alone
	static void sensor (string name, float y) {
		// With the ball's 0.22 box, each 0.3-tall sensor overlaps it while the ball's centre is
		// within 0.26 of the sensor's y, for example 2.04 to 2.56 for the right knee; sensors 0.6
		// apart leave 0.08 gaps, so the ball is never in two at once.
		Collider c = make(name, 0, y, 0).AddComponent<Collider>();
		c.size = new Vector3(2f, 0.3f, 2f);
		c.isTrigger = true;
	}
	
	static void menu () {
		// Each builder clears the previous scene's handlers first, so a press can reach only this
		// scene's buttons.
		buttons.Clear();
		new GameObject("UI").AddComponent<AudioSource>();
		GameObject player = new GameObject("player");
		player.AddComponent<Animator>();
		player.AddComponent<entrada>();
		GameObject mesh = new GameObject("Cube_001");
		mesh.AddComponent<SkinnedMeshRenderer>();
		mesh.AddComponent<getOutfit>();
		GameObject splash = new GameObject("splash");
		// The fader's splash field points at the Image on its own object, whose alpha the status
		// line prints.
		splash.AddComponent<splashFader>().splash = splash.AddComponent<Image>();
		exitBT("play", "game", null);
		exitBT("more", null, "https://example.com/more-games");
		new GameObject("quit").AddComponent<onExitApplication>();
	}
	
	static void game () {
		buttons.Clear();
		GameObject ui = new GameObject("UI");
		ui.AddComponent<AudioSource>();
		countDown count = ui.AddComponent<countDown>();
		count.countText = text("countText", "");
		count.blip = clip("blip", 0.1f);
		count.startCount = true;
		
		GameObject player = new GameObject("player");
		player.AddComponent<Animator>();
		sensor("kneeRSensor", 2.3f);
		sensor("kneeLSensor", 1.7f);
		sensor("footRSensor", 1.1f);
		sensor("footLSensor", 0.5f);
		// The floor's top is at y 0, so a ball resting on it stops with its centre at -0.5 + (1 +
		// 0.22) / 2 = 0.11.
		make("terra", 0, -0.5f, 0).AddComponent<Collider>().size = new Vector3(20f, 1f, 20f);
		
		GameObject ball = make("ball", 0, 3.5f, 0);
		// Gravity starts off, so the ball hangs at 3.5, the same point as spawnPoint, until
		// something turns it on.
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<AudioSource>();
		ball.AddComponent<ParticleSystem>();
		ball.AddComponent<Collider>().size = new Vector3(0.22f, 0.22f, 0.22f);
		ballMechanics mech = ball.AddComponent<ballMechanics>();
		mech.spawnPoint = make("spawnPoint", 0, 3.5f, 0);
		mech.player = player;
		mech.scoreText = text("score", "0");
		mech.hitsText = text("hits", "0");
		mech.recordText = text("record", "0");
		mech.ball1 = clip("ball1", 0.2f);
		mech.ball2 = clip("ball2", 0.2f);
		mech.oh = clip("oh", 1f);
		mech.reboundForce = 6f;
		mech.sideForce = 0.5f;
		
		GameObject shirt = new GameObject("Cube_001");
		shirt.AddComponent<SkinnedMeshRenderer>();
		shirt.AddComponent<outfitChanger>();
		// The head starts looking along -z at a target 1.9 in front of it at the same height.
		make("head", 0, 1.6f, 0.3f).AddComponent<headLookAt>().target = make("headTarget", 0, 1.6f, -1.6f).transform;
		new GameObject("sun").AddComponent<sunOrbit>();
		
		resetButton reset = new GameObject("reset").AddComponent<resetButton>();
		reset.click = clip("click", 0.3f);
		buttons["reset"] = reset.resetBallByButton;
		// The ball script is given the reset button's object, not its script.
		mech.ressetBT = reset.gameObject;
		exitBT("exit", "menu", null);
		// The shirt button reuses exitButton with no level or URL; this assignment replaces the
		// exitToMenu handler that exitBT registered, so pressing it runs changeShirt.
		buttons["shirt"] = exitBT("shirt", null, null).changeShirt;
		new GameObject("ads").AddComponent<interstitialAdMob>();
		new GameObject("quit").AddComponent<onExitApplication>();
	}
}

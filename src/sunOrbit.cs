using UnityEngine;

public class sunOrbit : MonoBehaviour {
	
	public float sunSpeed = 1f;
	
	void Start () {
		transform.rotation = new Quaternion(90f,-45,0,180);
	}
	
	void Update () {
		// Turns sunSpeed degrees about X each frame, so speed follows frame rate.
		transform.Rotate(new Vector3(sunSpeed, 0, 0));
	}
}

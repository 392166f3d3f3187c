/*
 * After the countdown sets gameStart, puts the target at an offset from the ball and turns this
 * object to face it in LateUpdate.
 */
using UnityEngine;

public class headLookAt : MonoBehaviour {
	
	public Transform target;
	
	//vars
	private Quaternion iniRot;

	void Start () {
		iniRot.x = 0.0f;
		iniRot.y = 1.0f;
		iniRot.z = 0.0f;
		iniRot.w = 0.0f;
		// (0,1,0,0) is a half turn about Y, composed with the starting rotation.
		iniRot *= transform.rotation;
	}
	
	void Update () {
		if(GameObject.Find("UI").GetComponent<countDown>().gameStart ){
			target.position = GameObject.Find("ball").transform.position + new Vector3(0f,0.1f,-1.6f);
		}
	}
	
	void LateUpdate() {
		if(GameObject.Find("UI").GetComponent<countDown>().gameStart ){
		    Quaternion lookAt = Quaternion.LookRotation(target.position - transform.position);
			transform.rotation = lookAt * iniRot;
		}
    }
	
}

using UnityEngine;

public class entrada : MonoBehaviour {
	
	public Animator anim;
	private Vector3 iniPosition;
	private Quaternion iniRotation;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		iniPosition = transform.position;
		iniRotation = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		//play kneeleft when keyboard clicked
		if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetMouseButtonDown(0)){
	      	// The bools are true only in the press frame, so the animator sees a one-frame pulse;
	      	// a mouse click also plays LKnee.
	      	anim.SetBool("LKnee",true);
		}else{
			anim.SetBool("LKnee",false);
		}
		
		
		//play kneeright when keyboard clicked
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
	      	anim.SetBool("RKnee",true);
		}else{
			anim.SetBool("RKnee",false);
		}
		
		//return to point
		transform.position = iniPosition;
		transform.rotation = iniRotation;
		

	}
}

/*
 * Shows "Ready", "Set" and "Go!" while startCount is true and count is still 2, 1 or 0, one step
 * per 0.7 second coroutine, then sets gameStart and resets the ball when count drops below 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class countDown : MonoBehaviour {
	
	//vars
	public int count = 2;
	public bool startCount;
	public Text countText;
	public AudioClip blip;
	public bool gameStart = false;
	
	void Start () {
		countText.enabled = false;
		
	}
	
	void Update () {
		if (startCount && count > -1){
			countText.enabled = true;
			if(count == 2){
				countText.text = "Ready";
			}else if (count == 1){
				countText.text = "Set";
			}else if (count == 0){
				countText.text = "Go!";
			}
			// startCount is cleared inside the coroutine before its wait, so only one step runs at
			// a time.
			StartCoroutine(countDownCo());
		}
			
		
		
	}

	IEnumerator countDownCo(){
		gameObject.GetComponent<AudioSource>().PlayOneShot(blip);
		startCount = false;
		yield return new WaitForSeconds(.7f);
		count--;
		startCount = true;
		if(count < 0){
			countText.enabled = false;
			gameStart = true;
			//activate ball when start
			GameObject.Find("ball").GetComponent<ballMechanics>().ballReset();
			
		}
		
	}
	
	/// <summary>
	/// Setting count back to 2 makes the next Update show "Ready" again, but gameStart stays true.
	/// </summary>
	public void resetCount(){
		count = 2;
		startCount = true;
	}
}

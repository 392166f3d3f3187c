/*
 * After the click clip's length, hides this button and restarts the countdown, whose end resets
 * the ball.
 */
using UnityEngine;
using System.Collections;

public class resetButton : MonoBehaviour {
	
	public AudioClip click;
	
	public void resetBallByButton(){
		GameObject.Find("UI").GetComponent<AudioSource>().PlayOneShot(click);
		StartCoroutine(wasClicked());

	}
	
	IEnumerator wasClicked(){
		yield return new WaitForSeconds(click.length);	
		this.gameObject.SetActive(false);
		//countDown and activate ball 
		GameObject.Find("UI").GetComponent<countDown>().resetCount();
	}
	
}

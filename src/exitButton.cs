/*
 * Plays a click on the UI audio source, then waits the clip's length before loading a level or
 * opening a URL; changeShirt cycles the outfit on Cube_001.
 */
using UnityEngine;
using System.Collections;

public class exitButton : MonoBehaviour {
	
	public string levelName;
	public AudioClip click;
	public string url;
	
	//change level
	public void exitToMenu(){
		GameObject.Find("UI").GetComponent<AudioSource>().PlayOneShot(click);
		// levelName takes precedence, and url is only used when levelName is null or empty.
		if(levelName != null && levelName != string.Empty){
			StartCoroutine(changeLevel());
		}else if (url != null && url != string.Empty){
			StartCoroutine(goToUrl());
		}
	}
	
	IEnumerator changeLevel(){
		yield return new WaitForSeconds(click.length);	
		Application.LoadLevel(levelName);	
	}
	
	IEnumerator goToUrl(){
		yield return new WaitForSeconds(click.length);	
		Application.OpenURL(url);	
	}
	
	//clothe change
	public void changeShirt(){
		GameObject.Find("UI").GetComponent<AudioSource>().PlayOneShot(click);
		GameObject.Find("Cube_001").GetComponent<outfitChanger>().changeOutfit();
	}
	
	
}

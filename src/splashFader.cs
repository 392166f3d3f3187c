/*
 * Shows the splash only while "splash" is 0, then sets it to 1; after 3 seconds the image fades by
 * fadeSpeed per second and is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class splashFader : MonoBehaviour {
	
	public float fadeSpeed = 5f;
	public Image splash;
	private bool startFade = false;
	
	void Start () {
		//fade
		if (PlayerPrefs.GetInt("splash") == 0){
			StartCoroutine(fader());
			//fade one time
			PlayerPrefs.SetInt("splash", 1);
			PlayerPrefs.Save();
		}else{
			Destroy(splash);
		}
		
	}
	
	
	void Update () {
		
		if(startFade){
		    Color col = splash.color;
			col.a -= fadeSpeed*Time.deltaTime;
			splash.color = col;
			
			// An opaque image at fadeSpeed 5 reaches 0 alpha in 0.2 seconds.
			if(splash.color.a <= 0f){
				startFade = false;
				Destroy(splash);
			}
			
		}
	}
	
	IEnumerator fader(){
		yield return new WaitForSeconds(3.0f);
		startFade = true;
	}
}

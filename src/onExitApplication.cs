/*
 * On quit, sets "splash" back to 0 so the splash shows again.
 */
using UnityEngine;

public class onExitApplication : MonoBehaviour {
	
	void OnApplicationQuit(){
		PlayerPrefs.SetInt("splash", 0);
		PlayerPrefs.Save();
	}
	
}

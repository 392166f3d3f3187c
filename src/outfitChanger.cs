/*
 * Keeps the "outfit" index in PlayerPrefs, applies the matching resource texture at start, and on
 * changeOutfit advances the index, wrapping past 7 to 0, before saving.
 */
using UnityEngine;
using System.Collections.Generic;

public class outfitChanger : MonoBehaviour {
	
	
	List<string> ImageName;
	
	// Use this for initialization
	void Start () {
		
		//create texture list
		ImageName = new List<string>();
		ImageName.Add("col01");
		ImageName.Add("col02");
		ImageName.Add("col03");
		ImageName.Add("col04");
		ImageName.Add("col05");
		ImageName.Add("col06");
		ImageName.Add("col07");
		ImageName.Add("col08");
		
		Debug.Log(ImageName.Count);
		
		// Writing the value back stores the default 0 when no key exists yet.
		PlayerPrefs.SetInt("outfit", PlayerPrefs.GetInt("outfit"));
		
		Texture textureGet = Resources.Load<Texture>(ImageName[PlayerPrefs.GetInt("outfit")]);
		
		//change Clothes 
		gameObject.GetComponent<SkinnedMeshRenderer>().material.mainTexture = textureGet;
		PlayerPrefs.Save();
	}
	
	
	
	public void changeOutfit() {
		
		PlayerPrefs.SetInt("outfit", PlayerPrefs.GetInt("outfit")+1);
		
		// Example: from 7 the index becomes 8, is reset to 0, and col01 is loaded.
		if(PlayerPrefs.GetInt("outfit") > 7){
			PlayerPrefs.SetInt("outfit", 0);
		}
		
		Texture textureGet = Resources.Load<Texture>(ImageName[PlayerPrefs.GetInt("outfit")]);
		
		//change Clothes 
		gameObject.GetComponent<SkinnedMeshRenderer>().material.mainTexture = textureGet;
		PlayerPrefs.Save();
	}
	
}

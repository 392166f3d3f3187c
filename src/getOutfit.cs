/*
 * Loads the texture named by the saved "outfit" index, out of eight resource names, and puts it on
 * this skinned mesh's material.
 */
using UnityEngine;
using System.Collections.Generic;

public class getOutfit : MonoBehaviour {
	
	
	List<string> ImageName;
	
	void Start(){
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
		
		// The stored index must lie in 0 to 7.
		Texture textureGet = Resources.Load<Texture>(ImageName[PlayerPrefs.GetInt("outfit")]);

		//change Clothes 
		gameObject.GetComponent<SkinnedMeshRenderer>().material.mainTexture = textureGet;
		
	}
}

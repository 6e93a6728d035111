/*
 * Scrolls the renderer's main texture vertically, adding offsetSpeed to the y offset every frame
 * and wrapping it back to 0 once it reaches 1. The first instance to wake becomes the shared
 * singleton.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour {
	public Material arrow;
	public float offsetSpeed;
	public Vector2 materialOffset;
	
	private bool moveMaterial;
	
	//单例
	static ArrowControl instance = null;

	public static ArrowControl GetInstance(){
		return instance;
	}

	void Awake(){
		if(instance == null){
			instance = this;
		}
		moveMaterial = true;
		materialOffset= Vector2.zero;
		renderer.material.mainTextureOffset = materialOffset;
	}

	// Update is called once per frame
	void Update () {
		if (moveMaterial) {
			materialOffset.y += offsetSpeed ;
			if(materialOffset.y >= 1)
				materialOffset.y =0;
			renderer.material.mainTextureOffset = materialOffset;	
				
		}
	}


}

using UnityEngine;

public class CameraConfig : MonoBehaviour{
	// Use this for initialization
	void Start () {
		// Forces this aspect whatever the screen size, so the image stretches instead of cropping.
		camera.aspect = 1.6666f;
	}
	
	// Update is called once per frame
	void Update () {
	}	
}

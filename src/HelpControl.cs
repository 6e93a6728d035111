/*
 * Help screen: applies the music setting to the main camera's audio, and returns to the start
 * screen on the back button or the Escape key.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour {
    public tk2dUIItem b_Goback;
    void OnEnable()
    {
        b_Goback.OnClick += GameData.LoadStartSurface;
    }

    void OnDisable()
    {
        b_Goback.OnClick -= GameData.LoadStartSurface;
    }

	void Start () {
        Camera.main.audio.mute = !GameData.isOnBgm;
        Camera.main.audio.volume = GameData.bgmValue;
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameData.LoadStartSurface();
        }

	}
}

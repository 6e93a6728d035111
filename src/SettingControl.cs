using UnityEngine;

public class SettingControl : MonoBehaviour {
	public tk2dUIItem b_Goback; //返回主页面
	
	void OnEnable()
	{
		b_Goback.OnClick += GameData.LoadStartSurface;
	}
	void OnDisable()
	{
		b_Goback.OnClick -= GameData.LoadStartSurface;
	}
	// Use this for initialization
	void Start () {
		// Applies the saved music volume before playing.
		Camera.main.audio.volume = GameData.bgmValue;
		Camera.main.audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		// Escape, which is also the Android back key, returns to the start screen.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			GameData.LoadStartSurface();
		}
	}
	void OnGUI()
	{
	}
}

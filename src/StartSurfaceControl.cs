/*
 * Runs the main menu. Start loads the saved settings into GameData and then plays the background
 * music. OnEnable and OnDisable add and remove the button handlers for starting, more games,
 * settings and help. On Android, the back key quits.
 */
using UnityEngine;
using System.Collections;

public class StartSurfaceControl : MonoBehaviour {
	public tk2dUIItem b_StartGame; //开始游戏
	public tk2dUIItem b_MoreGame; //更多游戏
	public tk2dUIItem b_Setting; //设置
	public tk2dUIItem b_Help; //帮助
	public GameObject loadingPlayerPrefs;
	// Use this for initialization
	void Start () {
		// Settings are read first so the music's volume and mute are set before it plays.
		ReadPlayerPrefs();
		Camera.main.audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
	}

	void OnEnable()
	{
		//通过事件的绑定实现游戏方法
		b_StartGame.OnClick += StartGame;
		b_MoreGame.OnClick += GameData.MoreGames;
		b_Setting.OnClick += Setting;
		b_Help.OnClick += OnHelp;
	}
	void OnDisable()
	{
		//通过事件的卸载
		b_StartGame.OnClick -= StartGame;
		b_MoreGame.OnClick -= GameData.MoreGames;
		b_Setting.OnClick -= Setting;
		b_Help.OnClick -= OnHelp;
	}
	
	void StartGame()//开始游戏函数
	{
		//载入选择关卡的场景函数
		StartCoroutine(WaitAndLoadChooseLevel(0)); 
	}
	/// <summary>
	/// Waits sec seconds, then loads the ChooseLevel scene. StartGame passes 0.
	/// </summary>
	public IEnumerator WaitAndLoadChooseLevel(float sec)
	{
		yield return new WaitForSeconds(sec); 
		Application.LoadLevel("ChooseLevel");
	}
	void Setting()//场景设置
	{
		Application.LoadLevel("Setting");
		Debug.Log("Setting");
	}
	void OnHelp()//游戏帮助
	{
		Debug.Log("Help");
		Application.LoadLevel("Help");
	}
	void Quit()//程序退出
	{
		Application.Quit();
	}
	void ReadPlayerPrefs()//读取电脑或者游戏玩家的储存器
	{
		if(Application.platform == RuntimePlatform.Android){
			// Only Android changes isPC. Other platforms keep the value GameData already holds.
			GameData.isPC = false;
		}
		// Only an English system language sets the English flag. Every other language clears it.
		if(Application.systemLanguage == SystemLanguage.English){
			GameData.isEnglishVersion = true;
		}
		else{
			GameData.isEnglishVersion = false;
		}//判断游戏语言
		GameData.soundValue = PlayerPrefs.GetFloat("SoundValue", 1); //声音赋值
		// Sound and music are switched on every time the menu starts. Only the volumes come from
		// PlayerPrefs, and they default to 1.
		GameData.isOnSound = true;
		GameData.bgmValue = PlayerPrefs.GetFloat("BgmValue", 1);//背景音乐赋值
		GameData.isOnBgm = true;
		Camera.main.audio.mute = !GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
	}
}

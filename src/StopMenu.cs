/*
 * A pause menu. Start wires the buttons and then hides the object. Show activates it, sets
 * GameData.isStop and pops it in with a 0.3-second iTween scale named "stopmenu". Hide stops that
 * tween, clears isStop and deactivates it. Continue sets stopButton's IsOn to true.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour {
	public tk2dUIItem continueButton;//继续游戏
	public tk2dUIItem chooseButton;//游戏菜单暂停
	public tk2dUIItem retryButton;//重新开始
	public tk2dUIItem backButton;//返回主菜单
	
	public tk2dSprite textSprite;//文字描述
	
	public tk2dUIToggleButton stopButton;
	// Use this for initialization
	void Start () {
		continueButton.OnClick += ContinueGame;
		retryButton.OnClick += OnReset;
		backButton.OnClick += GameData.LoadStartSurface;
		chooseButton.OnClick += GameData.LoadChooseLevel;
		transform.localScale = new Vector3(0,0,1);
		// The object deactivates itself here, so the handlers are added only once, on its first
		// enable.
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnReset()
	{
		GameData.Reset();
		// The current scene is reloaded after GameData is reset.
		Application.LoadLevel(Application.loadedLevelName);
	}
	public void Show()
	{
		gameObject.active = true;
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = true;
		iTween.ScaleTo(gameObject, iTween.Hash("name", "stopmenu", "time",0.3, "x",1, "y",1,"EaseType","easeOutBack"));
	}
	private void ContinueGame()
	{
		//继续游戏按钮使用stopButton的代码功能
		stopButton.IsOn = true;
	}
	
	public void Hide()
	{
		// Stopping the named tween keeps an unfinished scale-up from running on the hidden menu.
		if(gameObject.GetComponent<iTween>() != null){
			iTween.StopByName("stopmenu");
		}
		transform.localScale = new Vector3(0,0,1);
		GameData.isStop = false;
		gameObject.active = false;
	}
}

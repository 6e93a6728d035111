/*
 * Level-selection screen that plays background music per GameData settings. It returns to
 * StartSurface on Escape or the back button. The player can drag the page container sideways: each
 * frame's world-space pointer movement is added to pagePosition, and x is clamped to
 * positionLimit.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {
	
 //单例
	static ChooseLevelControl instance = null;

	public static ChooseLevelControl GetInstance(){
		return instance;
	}

	void Awake()	{
		instance = this;
	}

	/// <summary>
	///Go back
	/// </summary>
	public tk2dUIItem b_Goback;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable avoids stacking duplicate handlers when the
	/// object is re-enabled.
	/// </summary>
	void OnEnable(){
		b_Goback.OnClick += GameData.LoadStartSurface;
	}
	
	void OnDisable(){
		b_Goback.OnClick -= GameData.LoadStartSurface;
	}

	// Use this for initialization
	void Start ()
	{
		Camera.main.audio.mute = ! GameData.isOnBgm;
		Camera.main.audio.volume = GameData.bgmValue;
		Camera.main.audio.Play() ;
		pagePosition = pagesParent.transform.position;
	}
	public GameObject pagesParent;
	private Vector3 begin;
	private Vector3 tempPos;
	private bool isTouch = false;
	private Vector3 pagePosition;
	
	public Vector2 positionLimit;
	
	public float pageInterval = 1.5f;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel("StartSurface");
			
		}
		// Touch
		if(Input.GetMouseButtonDown(0)) {
			begin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			tempPos = begin;
			isTouch = true;
		}
		if(isTouch){
			begin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// positionLimit.x is the minimum and .y the maximum. With limits (-6, 0), x = -1 and a
			// 2-unit drag give 1, which is clamped to 0.
			pagePosition.x += begin.x - tempPos.x;
			tempPos = begin;	
			
			// pagePosition range limit
			pagePosition.x = Mathf.Clamp(pagePosition.x,positionLimit.x,positionLimit.y);
			
			pagesParent.transform.position = pagePosition;
		}
		if(Input.GetMouseButtonUp(0)) {
			isTouch = false;	
		}
		
	}

    public void SetPosition()
    {
    }

    private void OnGUI()
    {
    }
}

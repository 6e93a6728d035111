/*
 * A slider for music or sound volume. Start sets the bar width from the stored value. Between
 * OnDown and OnRelease, Update maps the pointer's world x onto 0–1 between LimitPosition.x and
 * LimitPosition.y and resizes the bar. It also writes the value to GameData and PlayerPrefs, and
 * for music it applies the value to the camera's audio at once.
 */
using UnityEngine;

public class SettingItemControl : MonoBehaviour {

	public bool isMusic;
	public tk2dTiledSprite tileSprite;
	private Vector2 dimensionsVector;
	public int LimitLength;
	public Vector2 LimitPosition;
	public bool isTouch;
	public Vector3 mousePosition;
	public float percent;
	public Camera UICamera;
	// Use this for initialization
	void Start () {
		dimensionsVector = tileSprite.dimensions;
		// This replaces any camera assigned in the inspector.
		UICamera = Camera.main;
		if(isMusic){
			percent = GameData.bgmValue;
		}
		else{
			percent = GameData.soundValue;
		}
		
		dimensionsVector.x = LimitLength * percent;
		tileSprite.dimensions = dimensionsVector;
	}
	
	void Update () {
		if(isTouch)
		{
			mousePosition = UICamera.ScreenToWorldPoint(Input.mousePosition);
			// With LimitPosition (-2, 2), a pointer x of 1 gives 0.75. Clamp01 holds values past
			// either end at 0 or 1.
			percent = (mousePosition.x - LimitPosition.x)/(LimitPosition.y - LimitPosition.x);
			percent = Mathf.Clamp01(percent);
			dimensionsVector.x = LimitLength * percent;
			tileSprite.dimensions = dimensionsVector;
			if(isMusic)
			{
				GameData.bgmValue = percent;
				UICamera.audio.volume = percent;
				// The value is saved on every frame while the slider is held.
				PlayerPrefs.SetFloat("BgmValue", GameData.bgmValue);
			}
			else
			{
				GameData.soundValue = percent;
				PlayerPrefs.SetFloat("SoundValue", GameData.soundValue);
			}
		}
	}
	public void OnDown()
	{
		isTouch = true;
	}
	
	public void OnRelease()
	{
		isTouch = false;
	}
	
}

/*
 * Shows one level-select button: it derives the level number from the button object's name, reads
 * that level's saved grade from PlayerPrefs and sets three star sprites and a lock overlay to
 * match. A level with no record is unlocked only if it is level 1 or the previous level's record
 * is above zero. In debug builds every button is unlocked. Clicking stores the level in GameData,
 * shows the loading widget, hides the page set and loads the level after two seconds. The click
 * handler is added in OnEnable and removed in OnDisable, so re-enabling the button does not add it
 * twice.
 */
using UnityEngine;

public class LevelButtonControl : MonoBehaviour {
	public tk2dUIItem button;
	public tk2dTextMesh levelNum;
	public tk2dSprite lockLevel;
	public tk2dSprite star1;
	public tk2dSprite star2;
	public tk2dSprite star3;
	private int level = -1;
	private int grade = -1;
	void OnEnable () {
		// The characters from index 7 onward in the button object's name are parsed as the level
		// number, so a 7-character prefix followed by "12" gives 12. Substring throws if the name
		// is shorter than 7 characters, and ToInt32 throws on non-digits.
		level = System.Convert.ToInt32(button.name.Substring(7));
		if(GameData.isDebugVersion){
			grade = PlayerPrefs.GetInt("DebugLevel"+level.ToString(), -1);
		}
		else{
			grade = PlayerPrefs.GetInt("Level"+level.ToString(), -1);
		}
		levelNum.text = level.ToString();
		button.OnClick += LoadLevel;
		// A grade of -1 means no saved record, and 0 to 3 is the number of lit stars. Any other
		// value leaves the sprites and lock as they were.
		switch(grade){
		case -1:
			star1.spriteId = star1.GetSpriteIdByName("DarkStar");
			star2.spriteId = star2.GetSpriteIdByName("DarkStar");
			star3.spriteId = star3.GetSpriteIdByName("DarkStar");
			// This check reads the non-debug "Level" key even in debug builds. It needs a value
			// above zero, so a recorded grade of 0 does not unlock the next level.
			if((level == 1)||(PlayerPrefs.GetInt("Level"+(level-1).ToString(), -1))>0){
				// Scaling to zero hides the lock while its object stays active.
				lockLevel.gameObject.transform.localScale = Vector3.zero;
			}
			else{
				levelNum.renderer.enabled = false;
				lockLevel.gameObject.transform.localScale = Vector3.one;
				button.enabled = false;
			}
			break;
		case 0:
			lockLevel.gameObject.transform.localScale = Vector3.zero;
			star1.spriteId = star1.GetSpriteIdByName("DarkStar");
			star2.spriteId = star2.GetSpriteIdByName("DarkStar");
			star3.spriteId = star3.GetSpriteIdByName("DarkStar");
			break;
		case 1:
			lockLevel.gameObject.transform.localScale = Vector3.zero;
			star1.spriteId = star1.GetSpriteIdByName("LightStar");
			star2.spriteId = star2.GetSpriteIdByName("DarkStar");
			star3.spriteId = star3.GetSpriteIdByName("DarkStar");
			break;
		case 2:
			lockLevel.gameObject.transform.localScale = Vector3.zero;
			star1.spriteId = star1.GetSpriteIdByName("LightStar");
			star2.spriteId = star2.GetSpriteIdByName("LightStar");
			star3.spriteId = star3.GetSpriteIdByName("DarkStar");
			break;
		case 3:
			lockLevel.gameObject.transform.localScale = Vector3.zero;
			star1.spriteId = star1.GetSpriteIdByName("LightStar");
			star2.spriteId = star2.GetSpriteIdByName("LightStar");
			star3.spriteId = star3.GetSpriteIdByName("LightStar");
			break;
		default:
			break;
		}
		// The debug override runs after the switch and undoes any locking it applied.
		if(GameData.isDebugVersion){
			levelNum.renderer.enabled = true;
			lockLevel.gameObject.transform.localScale = Vector3.zero;
			button.enabled = true;
		}
	}
	void OnDisable()
	{
		button.OnClick -= LoadLevel;
	}
	void LoadLevel()
	{
		Debug.Log("Instantiate : "+Time.time);
		GameData.currentLevel = level;
		GameData.InstantiateLoading();
		ChooseLevelControl.GetInstance().pagesParent.transform.localScale = Vector3.zero;
		// The load delay runs as a coroutine on this button's component.
		StartCoroutine(GameData.WaitAndLoadLevel(2.0f)); 
	}
	
}

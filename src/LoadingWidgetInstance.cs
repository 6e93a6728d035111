/*
 * Waits three seconds, then additively loads the scene named "Level" followed by
 * GameData.currentLevel, so objects already in the scene stay.
 */
using UnityEngine;
using System.Collections;

public class LoadingWidgetInstance : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(MyLoadLevel());
	}
	IEnumerator MyLoadLevel()
	{
		yield return new WaitForSeconds(3.0f);
		Application.LoadLevelAdditive("Level"+GameData.currentLevel);
	}
}

/*
 * Holds game-wide settings and per-run state in static fields that every scene script shares, plus
 * static helpers for loading scenes. Reset clears the over, win and pause flags. Collisions or the
 * timer set isGameOver, and the menus read these flags each frame. The helpers are static
 * coroutines, so a MonoBehaviour has to start them with StartCoroutine. WaitAndLoadLevel always
 * loads "LoadScene" asynchronously after its delay.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoBehaviour {

    public static bool isOnSound = true;
    public static bool isOnBgm = true;
    public static float soundValue = 0;
    public static float bgmValue = 0;
    public static bool isPC = true;
    public static bool isStop = false;
    public static float gameTime = 30;
    public static bool isGameOver = false;
    public static bool isWin = false;
    public static int winGold = 20;
    public static int winGilver = 10;
    public static int winCopper = 5;
    public static int currentLevel = 1;
    public static int totalLevel = 20;
    public static bool isDebugVersion = false;
    public static bool isEnglishVersion = false;
    void Start () {
	    
	}
	
	void Update () {
	
	}
    /// <summary>
    /// Callers use fixed indices: 0 for hitting a passer-by, 1 for a dog, 2 for any other crash and
    /// 3 for running out of time.
    /// </summary>
    public static string[] gameOverMsg = { "You just bumped\ninto a passer-by.", "You just bumped\ninto a dog.", "Bus crash.","Time out."};

    public static void Reset()
    {
        isGameOver = false;
        isStop = false;
        isWin = false;
    }

    public static void SetSound(bool isOn)
    {
        isOnSound = isOn;
    }
    public static IEnumerator WaitAndLoadLevel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevelAsync("LoadScene");
    }
    public static IEnumerator Wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }


    public static void InstantiateLoading()
    {
        Instantiate(Resources.Load("Prefab/Loading"));
    }

    public static void MoreGames()
    {
        Debug.Log("MoreGame");
    }

    public static void Rate()
    {
        Debug.Log("Rate");
    }

    public static void LoadChooseLevel()
    {
        Application.LoadLevel("ChooseLevel");
    }

    public static void LoadStartSurface()
    {
        Application.LoadLevel("StartSurface");
    }
}

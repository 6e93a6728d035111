/*
 * Runs the win screen. Start grades the remaining GameData.gameTime against the thresholds
 * GameMain stored and pops in one star per grade at 0.8-second steps with a rising chime. It then
 * shows the buttons after the last star and saves the grade. The zero-time iTween calls serve only
 * as timers whose oncomplete messages call Play1, Play2, Play3 and ShowButton. Next advances
 * currentLevel and reloads through the loading prefab.
 */
using UnityEngine;

public class GameWinMenu : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Instantiate(Resources.Load("housead"));
        resetButton.OnClick += OnReset;
        nextButton.OnClick += OnNextLevel;
        // Stars and buttons start at zero scale so the tweens below can grow them in.
        s1.transform.localScale = new Vector3(0, 0, 1);
        s2.transform.localScale = new Vector3(0, 0, 1);
        s3.transform.localScale = new Vector3(0, 0, 1);
        nextButton.transform.localScale = new Vector3(0,0,1);
        backButton.transform.localScale = new Vector3(0,0,1);
        resetButton.transform.localScale = new Vector3(0, 0, 1);
        chooseButton.transform.localScale = new Vector3(0, 0, 1);
        // With GameMain's thresholds of 100, 60 and 20, 120 seconds left earns three stars, 70
        // two, 30 one and 10 none. showtime is the delay of the last star, or 0 when there is
        // none.
        if(GameData.gameTime >= GameData.winGold)
        {
            showtime = 2.4f;
            iTween.ScaleTo(s1.gameObject, iTween.Hash("delay", 0.8f, "time", 0.2f,"x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.ScaleTo(s2.gameObject, iTween.Hash("delay", 1.6f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.ScaleTo(s3.gameObject, iTween.Hash("delay", 2.4f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.8f,  "time", 0, "oncomplete", "Play1"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 1.6f, "time", 0, "oncomplete", "Play2"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 2.4f, "time", 0, "oncomplete", "Play3"));
        }else if(GameData.gameTime >= GameData.winGilver)
        {
            showtime = 1.6f;
            iTween.ScaleTo(s1.gameObject, iTween.Hash("delay", 0.8f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.ScaleTo(s2.gameObject, iTween.Hash("delay", 1.6f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.8f, "time", 0, "oncomplete", "Play1"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 1.6f, "time", 0, "oncomplete", "Play2"));
        }
        else if (GameData.gameTime >= GameData.winCopper)
        {
            showtime = 0.8f;
            iTween.ScaleTo(s1.gameObject, iTween.Hash("delay", 0.8f, "time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.8f, "time", 0, "oncomplete", "Play1"));
        }else
        {
            showtime = 0f;
        }
        // This tween has no target scale. It serves as a showtime delay before ShowButton, so the
        // buttons appear after the last star.
        iTween.ScaleTo(gameObject, iTween.Hash( "delay", showtime,"oncomplete", "ShowButton"));
        SaveGrade();
    }
    public void ShowButton()
    {

        iTween.ScaleTo(nextButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
        iTween.ScaleTo(resetButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
        iTween.ScaleTo(backButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));
        iTween.ScaleTo(chooseButton.gameObject, iTween.Hash("time", 0.2f, "x", 1, "y", 1, "EaseType", "easeOutBack"));

        if (GameData.isOnBgm)
        {
            winSound.volume = GameData.bgmValue;
            winSound.Play();
        }
    }

    public void OnNextLevel()
    {
        // With totalLevel 20, winning level 20 raises this to 21.
        GameData.currentLevel++;
        // Past the final level only the choose screen is loaded.
        if (GameData.currentLevel > GameData.totalLevel)
        {
            GameData.LoadChooseLevel();
            return;
        }
        GameData.InstantiateLoading();
        StartCoroutine(GameData.WaitAndLoadLevel(1.2f));
    }

    /// <summary>
    /// Every star chime uses the same clip, at pitch 1, then 1.2, then 1.6. Stop first restarts the
    /// clip if the previous chime is still playing.
    /// </summary>
    public void Play1()
    {
        if (GameData.isOnSound)
        {
            starSound.pitch = 1;
            starSound.volume = GameData.soundValue;
            starSound.Stop();
            starSound.Play();
        }
    }
    public void Play2()
    {
        if (GameData.isOnSound)
        {
            starSound.pitch = 1.2f;
            starSound.volume = GameData.soundValue;
            starSound.Stop();
            starSound.Play();
        }
    }
    public void Play3()
    {
        if (GameData.isOnSound)
        {
            starSound.pitch = 1.6f;
            starSound.volume = GameData.soundValue;
            starSound.Stop();
            starSound.Play();
        }
    }
    /// <summary>
    /// Subscribed on enable and removed on disable, so the handlers never stack.
    /// </summary>
    void OnEnable()
    {
        chooseButton.OnClick += GameData.LoadChooseLevel;
        backButton.OnClick += GameData.LoadStartSurface;
    }

    void OnDisable()
    {
        chooseButton.OnClick -= GameData.LoadChooseLevel;
        backButton.OnClick -= GameData.LoadStartSurface;
    }
    void LoadChooseLevel()
    {
        Application.LoadLevel("ChooseLevel");
    }
    void LoadStartSuiface()
    {
        Application.LoadLevel("StartSurface");
    }
    /// <summary>
    /// The grade uses the same thresholds as Start. Only an improvement is stored, keyed "Level"
    /// plus the number, or "DebugLevel" in the debug build. The -1 default means even a zero-star
    /// first clear is recorded.
    /// </summary>
    void SaveGrade()
    {
        int grade = 0;
        if(GameData.gameTime >= GameData.winGold)
        {
            grade = 3;
        }else if (GameData.gameTime >= GameData.winGilver)
        {
            grade = 2;
        }
        else if (GameData.gameTime >= GameData.winCopper)
        {
            grade = 1;
        }else
        {
            grade = 0;
        }
        if (GameData.isDebugVersion)
        {
            if (grade > PlayerPrefs.GetInt("DebugLevel" + GameData.currentLevel, -1))
            {
                PlayerPrefs.SetInt("DebugLevel" + GameData.currentLevel, grade);
            }
        }
        else
        {
            if (grade > PlayerPrefs.GetInt("Level" + GameData.currentLevel, -1))
            {
                PlayerPrefs.SetInt("Level" + GameData.currentLevel, grade);
            }
        }
    }
	void Update ()
    {

	}
    /// <summary>
    /// Clears the win flag, then reloads the same scene directly without the loading prefab.
    /// </summary>
    void OnReset()
    {
        GameData.Reset();
        Application.LoadLevel(Application.loadedLevelName);
    }
    public GameObject s1;
    public GameObject s2;
    public GameObject s3;
    public tk2dUIItem nextButton;
    public tk2dUIItem backButton;
    public tk2dUIItem resetButton;
    public tk2dUIItem chooseButton;
    public float showtime;
    public AudioSource starSound;
    public AudioSource winSound;
    public GameObject loadingPlayerPrefs;
}

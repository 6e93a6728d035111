/*
 * Shows the lose screen. Update polls GameData each frame and pops the menu up once. That happens
 * either when another script sets isGameOver, or when gameTime runs out, in which case the menu
 * sets the time-out message and isGameOver itself. Show pauses the run through isStop and scales
 * the panel in with iTween. Retry goes through the loading prefab and then "LoadScene".
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour
{
    public tk2dUIItem chooseButton;
    public tk2dUIItem retryButton;
    public tk2dUIItem backButton;
    public tk2dSprite textSprit;
    public AudioSource gameOverSound;
    public bool isOn = false;
    public tk2dTextMesh gameoverTip;
    private static GameOverMenu instance;
    public static GameOverMenu GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so toggling the object never stacks
        // duplicate subscriptions.
        backButton.OnClick += GameData.LoadStartSurface;
        chooseButton.OnClick += GameData.LoadChooseLevel;
    }

    void OnDisable()
    {
        backButton.OnClick -= GameData.LoadStartSurface;
        chooseButton.OnClick -= GameData.LoadChooseLevel;
    }

    void Start()
    {
        transform.localScale = new Vector3(0, 0, 1);
        retryButton.OnClick += OnReSet;
    }
    void OnReSet()
    {
        GameData.InstantiateLoading();
        StartCoroutine(GameData.WaitAndLoadLevel(1.2f));
    }
    void Update()
    {
        if (GameData.isGameOver == true && isOn == false)
        {
            Show();
            isOn = true;
            if (GameData.isOnBgm)
            {
                // This MoveTo serves only to call PlayGameOverSound through oncomplete after 0.5
                // seconds, which matches the panel's scale-in time.
                iTween.MoveTo(gameObject, iTween.Hash("name", "playGameOverSound", "time", 0.5, "oncomplete", "PlayGameOverSound"));
            }
        }
        // isOn keeps both checks from showing the menu twice. Setting isGameOver here marks a
        // time-out as a loss for other scripts too.
        if (GameData.gameTime <= 0 && isOn == false)
        {
            Show();
            isOn = true;
            SetGameOverTip(GameData.gameOverMsg[3]);
            GameData.isGameOver = true;
            if (GameData.isOnBgm)
            {
                iTween.MoveTo(gameObject, iTween.Hash("name", "playGameOverSound", "time", 0.5, "oncomplete", "PlayGameOverSound"));
            }
        }
    }

    public void PlayGameOverSound()
    {
        gameOverSound.volume = GameData.bgmValue;
        gameOverSound.loop = false;
        gameOverSound.Play();
    }

    public void Show()
    {
        Instantiate(Resources.Load("housead"));
        transform.localScale = new Vector3(0, 0, 1);
        GameData.isStop = true;
        iTween.ScaleTo(gameObject, iTween.Hash("name", "gameovermenu","time", 0.5, "x", 1, "y", 1, "EaseType", "easeOutBack"));

    }

    public void Hide()
    {
        iTween.StopByName("gameovermenu");
        transform.localScale = new Vector3(0, 0, 1);
        GameData.isStop = false;
    }


    public void SetGameOverTip(string result)
    {
        gameoverTip.text = result;
        gameoverTip.Commit();
    }
}

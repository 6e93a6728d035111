/*
 * Runs a driving level on the shared Car. Start hooks the on-screen buttons to the car, sets up
 * the two cameras and the level timer. Each frame, Update counts down GameData.gameTime, turns
 * steering input into wheel angles and drives the brake and turn lights. It then brakes or fades
 * the engine sound depending on whether gas torque is set. The button handlers only write torque
 * and brake values, and Update turns them into wheel brake torque. The static instance lets scene
 * objects call OnShowTip.
 */
using UnityEngine;

public class GameMain : MonoBehaviour {
    public Car carTarget;
    public tk2dTextMesh Timetext;
    public tk2dButton gasButton;
    public tk2dButton breakeButton;
    public tk2dUIToggleButton TierodButton;
    public tk2dUIToggleButton changeViewButton;
    public tk2dUIToggleButton doorToggle;
    public FlashControl[] doorToggleSpriteFlash;
    public tk2dSprite target;
    public tk2dUIToggleButton stopButton;
    public tk2dUIManager uiManager;
    public GameObject winMenu;
    public StopMenu stopMenu;
    [HideInInspector]
    public float time = 100;
    public Camera fistCamera;
    public CameraFollow godCamera;
    [HideInInspector]
    public int winGold = 20;
    [HideInInspector]
    public int winGilver = 10;
    [HideInInspector]
    public int winCopper = 5;
    public AudioSource bgmSound;
    public PanCtrl pan;
    bool isMotoSoundPlaying = false;
    public GameObject[] tips;
    public float tipShowTime;
	/// <summary>
	/// This is set in Awake, so it is ready before any Start or Update calls GetInstance. A
	/// GameMain loaded later replaces it.
	/// </summary>
	private static GameMain instance = null;
    public static GameMain GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;
    }

	void Start () {
	
        if (GameData.isDebugVersion && Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Application.loadedLevelName.Contains("Level"))
            {
                // The debug editor build reads the level from the scene name: "Level12" minus its
                // first five characters parses to 12. int.Parse throws if the text after those
                // five characters is not a number.
                GameData.currentLevel = int.Parse(Application.loadedLevelName.Substring(5));
            }
        }
        SetDoorToggleEnable(false);
        carTarget = Car.GetInstance();
        carTarget.rigidbody.centerOfMass = new Vector3(carTarget.rigidbody.centerOfMass.x, -1, carTarget.rigidbody.centerOfMass.z);
        gasButton.ButtonUpEvent += OnGasUp;
        gasButton.ButtonDownEvent += OnGasDown;
        breakeButton.ButtonUpEvent += OnBreakUp;
        breakeButton.ButtonDownEvent += OnBreakDown;
        changeViewButton.OnToggle += ChangeView;
        doorToggle.OnToggle += OnDoorToggle;
        doorToggle.audio.volume = GameData.soundValue;
        doorToggle.audio.mute = !GameData.isOnSound;
        stopButton.OnToggle += StopGame;
        // Alpha 0.6 marks an idle control. The press handlers set full white and the release
        // handlers restore 0.6.
        gasButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
        TierodButton.offStateGO.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
        TierodButton.onStateGO.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
        godCamera.target = carTarget.gameObject;
        godCamera.godPoint = carTarget.godPoint;
        godCamera.changeValue = 5;
        godCamera.isGod = true;
        godCamera.SetIn();
        fistCamera = carTarget.fistCamera;
        godCamera.enabled = true;
        fistCamera.enabled = false;
        if (GameData.isOnBgm)
        {
            bgmSound.volume = GameData.bgmValue;
            bgmSound.loop = true;
            bgmSound.Play();
        }

        // These values overwrite the inspector defaults and are copied into GameData, where the
        // win menu grades the time left: 100 seconds or more earns gold, 60 silver and 20 copper.
        time = 200;
        winGold = 100;
        winGilver = 60;
        winCopper = 20;

        // Integer division adds 50 seconds every five levels: levels 1 to 5 get 200, 6 to 10 get
        // 250, and 16 to 20 get 350.
        GameData.gameTime = 200 + 50 * ((GameData.currentLevel - 1) / 5);
        GameData.winGold = winGold;
        GameData.winGilver = winGilver;
        GameData.winCopper = winCopper;
        // Clears the over, win and pause flags left from an earlier run. Without this,
        // GameOverMenu would act on them at once.
        GameData.Reset();

        if (carTarget.rightLight != null)
        {
            carTarget.rightLight.renderer.enabled = false;
            carTarget.leftLight.renderer.enabled = false;
        }

        OnHideTip();
        if(LoadingWidgetControl.GetInstance() != null)
            LoadingWidgetControl.GetInstance().DestroyLoadingGameObject();
	}
    void StopGame(tk2dUIToggleButton obj)
    {
        if (stopButton.IsOn == false)
        {
            stopMenu.Show();
        }
        else
        {
            stopMenu.Hide();
        }
    }
    void ChangeView(tk2dUIToggleButton obj)
    {
        if (godCamera.enabled == true)
        {
            godCamera.enabled = false;
            fistCamera.enabled = true;
            fistCamera.gameObject.active = true;
            godCamera.gameObject.active = false;
        }
        else
        {
            godCamera.enabled = true;
            fistCamera.enabled = false;
            fistCamera.gameObject.active = false;
            godCamera.gameObject.active = true;
        }
    }

    void OnGasDown(tk2dButton source)
    {
        gasButton.GetComponent<tk2dSprite>().color = Color.white;
        // The tie-rod toggle picks the direction: on drives forward and off applies negative
        // torque to reverse. Only the two front wheels get torque.
        int direct = 1;
        if (TierodButton.IsOn == false)
        {
            direct = -1;
        }
        carTarget.wfr.motorTorque = direct * carTarget.maxMoto;
        carTarget.wfl.motorTorque = direct * carTarget.maxMoto;
        // The flag keeps a repeated press from restarting the engine clip. Update clears it once
        // the sound has faded out.
        if (!isMotoSoundPlaying)
        {

            carTarget.motoSound.Play();
            isMotoSoundPlaying = true;
        }
    }

    void OnGasUp(tk2dButton source)
    {
        gasButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
        carTarget.wfr.motorTorque = 0;
        carTarget.wfl.motorTorque = 0;
    }

    void OnBreakDown(tk2dButton source)
    {
        // 100 is the torque for a pressed brake. Update tests for exactly 100 to light the brake
        // lights, so the two values must change together.
        carTarget.nowCarBreakToque = 100;
        breakeButton.GetComponent<tk2dSprite>().color = Color.white;
    }

    void OnBreakUp(tk2dButton source)
    {
        carTarget.nowCarBreakToque = carTarget.carBreakToque;
        breakeButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
    }
    void Update()
    {
        if (GameData.isGameOver)
        {
            bgmSound.Stop();
        }
        if (GameData.isWin)
        {
            bgmSound.Stop();
        }
        // The clock and the tip countdown freeze while isStop is set. Steering, lights and braking
        // below keep running.
        if (!GameData.isStop)
        {
            GameData.gameTime -= Time.deltaTime;
            // The time is truncated and clamped for display: 125.7 seconds shows 02:05, and a
            // negative time shows 00:00.
            int t = (int)GameData.gameTime;
            if (t < 0)
                t = 0;
            Timetext.text = (t / 60).ToString("D2") + ":" + (t % 60).ToString("D2");
            Timetext.Commit();
            if (tipShowTime > 0)
            {
                tipShowTime -= Time.deltaTime;
                if (tipShowTime < 0)
                {
                    OnHideTip();
                }
            }
        }
        
        // The on-screen wheel angle maps linearly, and negated, onto maxSteer: turning it 90
        // degrees gives a quarter of maxSteer. On PC the horizontal axis replaces this and gives
        // the full maxSteer at axis value 1.
        carTarget.wfl.steerAngle = -(pan.angle / 360) * carTarget.maxSteer;
        carTarget.wfr.steerAngle = -(pan.angle / 360) * carTarget.maxSteer;
        if (GameData.isPC)
        {
            carTarget.wfl.steerAngle = Input.GetAxis("Horizontal") * carTarget.maxSteer;
            carTarget.wfr.steerAngle = Input.GetAxis("Horizontal") * carTarget.maxSteer;
        }
        
        if (carTarget.leftLight != null)
        {
            // Brake lights follow the brake button. While the car drives forward, a steer beyond 5
            // degrees either way overrides them and lights one side as a turn signal.
            if (carTarget.nowCarBreakToque == 100)
            {
                carTarget.leftLight.renderer.enabled = true;
                carTarget.rightLight.renderer.enabled = true;
            }
            else
            {
                carTarget.leftLight.renderer.enabled = false;
                carTarget.rightLight.renderer.enabled = false;
            }
            if (carTarget.wfl.motorTorque > 0)
            {
                if (carTarget.wfl.steerAngle > 5)
                {
                    carTarget.rightLight.renderer.enabled = true;
                    carTarget.leftLight.renderer.enabled = false;
                }
                if (carTarget.wfl.steerAngle < -5)
                {
                    carTarget.rightLight.renderer.enabled = false;
                    carTarget.leftLight.renderer.enabled = true;
                }
            }
        }
        // Only front-right torque is tested, because the gas handlers always set both front wheels
        // together.
        if (carTarget.wfr.motorTorque == 0)
        {
            carTarget.wfl.brakeTorque = carTarget.nowCarBreakToque;
            carTarget.wfr.brakeTorque = carTarget.nowCarBreakToque;
            carTarget.wbl.brakeTorque = carTarget.nowCarBreakToque;
            carTarget.wbr.brakeTorque = carTarget.nowCarBreakToque;
            // Each frame the pitch drops 0.01 toward 0.5 and the volume drops 0.01. From volume
            // 0.5 the clip stops after about 50 frames.
            if (carTarget.motoSound.pitch > 0.5f)
            {
                carTarget.motoSound.pitch -= 0.01f;
            }

            if (carTarget.motoSound.volume > 0.01f)
            {
                carTarget.motoSound.volume -= 0.01f;
            }
            else
            {
                carTarget.motoSound.volume = 0;
                isMotoSoundPlaying = false;
                carTarget.motoSound.Stop();
            }


        }
        else
        {
            carTarget.wfl.brakeTorque = 0;
            carTarget.wfr.brakeTorque = 0;
            carTarget.wbl.brakeTorque = 0;
            carTarget.wbr.brakeTorque = 0;

            if (carTarget.motoSound.pitch < 0.95f)
            {
                carTarget.motoSound.pitch += 0.01f;
            }
            if (carTarget.motoSound.volume < GameData.soundValue)
            {
                carTarget.motoSound.volume += 0.01f;
            }
        }
	}

    void OnDoorToggle(tk2dUIToggleButton obj)
    {
       // The click plays in both directions, and either way the toggle disables itself again. Gas
       // works only while the door is closed, with the toggle on.
       doorToggle.audio.Play();
        if (obj.IsOn == true)
        {
            SetDoorToggleEnable(false);
            Car.GetInstance().CloseDoor();
            gasButton.enabled = true;
        }
        else
        {
            gasButton.enabled = false;
            SetDoorToggleEnable(false);
            Car.GetInstance().OpenDoor();
        }
    }

    public void SetDoorToggleEnable(bool isEnable)
    {
        doorToggle.enabled = isEnable;
        if (isEnable == true)
        {
            doorToggleSpriteFlash[0].StartFlash();
            doorToggleSpriteFlash[1].StartFlash();
        }
        else
        {
            doorToggleSpriteFlash[0].StopFlash();
            doorToggleSpriteFlash[1].StopFlash();
        }
    }

    /// <summary>
    /// Tip names map to fixed slots: Dog 1, Human 2, TrafficLights 3, BusStation 4. Any other name
    /// only hides every tip. Each call restarts the three-second countdown in Update.
    /// </summary>
    public void OnShowTip(string tipName)
    {
        tipShowTime = 3;
        OnHideTip();
        if (tipName == "Dog")
        {
            tips[1].transform.localScale = Vector3.one;
        }
        else if(tipName == "Human")
        {
            tips[2].transform.localScale = Vector3.one;
        }
        else if (tipName == "TrafficLights")
        {
            tips[3].transform.localScale = Vector3.one;
        }
        else if( tipName == "BusStation")
        {
            tips[4].transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Tips are hidden by scaling them to zero. Slot 0 is never touched here.
    /// </summary>
    public void OnHideTip()
    {
        for (int i = 1; i < tips.Length; i++)
        {
            tips[i].transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Maps progress in 0 to 1, clamped, onto a marker x from -0.95 to 0.95: 0.5 lands at 0.
    /// </summary>
    public void FreshTargetPosition(float percent)
    {
        percent = Mathf.Clamp01(percent);
        target.gameObject.transform.localPosition = new Vector3(-0.95f + percent * 1.9f, 0.07f, 0.01f);
    }
}

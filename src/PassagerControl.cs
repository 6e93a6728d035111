/*
 * Moves one passenger along a get-on or get-off spline. RandomSpline calls InitSpline to assign
 * the splines and speeds and to place the passenger. BeginGetOnCar and BeginGetOffCar reset
 * progress and switch to walking. While the game is neither paused nor over, Update advances
 * passedTime. When the wrapped parameter reaches 1, the passenger stands again and Car's
 * NextPassagerGetOn or NextPassagerGetOff is called. Touching the car ends the game. The
 * stand/walk state is mirrored to the Animator bool "IsStand".
 */
using UnityEngine;

[AddComponentMenu("SuperSplines/Animation/Regular Animator")]
public class PassagerControl : MonoBehaviour {
	public Animator humanAnimator;
	public Spline getOnSpline;
	public float getOnSpeed = 0.02f;
	public bool inGetOffState;
	public Spline getOffSpline;
	public float getOffSpeed = 0.02f;
	public bool inGetOnState;
	public AudioSource groanSound;
	public AudioSource hitSound;
	/// <summary>
	/// offSet is added to passedTime before wrapping, so it shifts the start point along the
	/// spline.
	/// </summary>
	public float offSet;
	public float passedTime;
	public GameObject humanCollider;
	public bool inStandState = true;//在站立状态
	public WrapMode wrapMode = WrapMode.Once;
	
	private float clampedParam;
	// Use this for initialization
	void Start () {
		if(groanSound != null){
			groanSound.volume = GameData.soundValue;
			groanSound.mute = !GameData.isOnSound;
		}
		if(hitSound != null){
			hitSound.volume = GameData.soundValue;
			hitSound.mute = !GameData.isOnSound;
		}
		// Update multiplies progress by the animator speed, so 1.5 also speeds up walking.
		humanAnimator.speed = 1.5f;
	}
	public void InitSpline(Spline temGetOnSpline, float temGetOnSpeed, Spline temGetOffSpline, float temGetOffSpeed)
	{
		getOnSpline = temGetOnSpline;
		getOnSpeed = temGetOnSpeed;
		getOffSpline = temGetOffSpline;
		getOffSpeed = temGetOffSpeed;
		// With passedTime at 0, the passenger is placed at offSet along the get-on spline, clamped
		// or wrapped by wrapMode.
		clampedParam = WrapValue(passedTime + offSet, 0f, 1f, wrapMode);
		transform.position = getOnSpline.GetPositionOnSpline(clampedParam);
		transform.rotation = getOnSpline.GetOrientationOnSpline(clampedParam);
	}
	// Update is called once per frame
	void Update () {
		if(!GameData.isStop && !GameData.isGameOver){
			if(!inStandState)
			{		
				if(inGetOnState)
				{
					// getOnSpeed is the fraction of the spline covered per second. At 0.1 with an
					// animator speed of 1.5, the spline takes about 6.7 seconds.
					passedTime += Time.deltaTime * getOnSpeed * humanAnimator.speed;
					clampedParam = WrapValue((passedTime + offSet), 0f, 1f, wrapMode);
					transform.position = getOnSpline.GetPositionOnSpline(clampedParam);
					transform.rotation = getOnSpline.GetOrientationOnSpline(clampedParam);
					// Reaching exactly 1 relies on Once or ClampForever clamping the parameter at
					// the end.
					if(clampedParam >= 1){
						SetStandState();
						inGetOnState = false;
						Car.GetInstance().NextPassagerGetOn();
					}
				}
				else if(inGetOffState){
					passedTime += Time.deltaTime * getOffSpeed * humanAnimator.speed;
					clampedParam = WrapValue((passedTime + offSet), 0f, 1f, wrapMode);
					transform.position = getOffSpline.GetPositionOnSpline(clampedParam);
					transform.rotation = getOffSpline.GetOrientationOnSpline(clampedParam);
					if(clampedParam >= 1){
						// The collider switched off in BeginGetOnCar comes back only after the
						// passenger finishes getting off.
						humanCollider.gameObject.SetActive(true);
						SetStandState();
						inGetOffState = false;
						Car.GetInstance().NextPassagerGetOff();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Maps v into the start–end range according to the mode. For 1.3 in 0–1, Once and ClampForever
	/// give 1, Default and Loop give 0.3, PingPong gives 0.7, and any other mode returns 1.3
	/// unchanged.
	/// </summary>
	private float WrapValue(float v, float start, float end, WrapMode wMode)
	{
		switch (wMode)
		{
		case WrapMode.Once:
		case WrapMode.ClampForever:
			return Mathf.Clamp(v, start, end);
		case WrapMode.Default:
		case WrapMode.Loop:
			return Mathf.Repeat(v, end - start) + start;
		case WrapMode.PingPong:
			return Mathf.PingPong(v, end - start) + start;
		default:
			return v;
		}
	}
	public void SetWalkState()//转变成出站或进站的状态
	{
		Debug.Log("SetWalkState");
		inStandState = false;
		humanAnimator.SetBool("IsStand", inStandState);
	}
	public void SetStandState()//转换成站立的状态
	{
		inStandState = true;
		humanAnimator.SetBool("IsStand", inStandState);
	}
	public void BeginGetOnCar()
	{
		passedTime = 0;
		SetWalkState();
		inGetOnState = true;
		inGetOffState = false;
		humanCollider.gameObject.SetActive(false);
	}
	public void BeginGetOffCar()
	{
		passedTime = 0;
		// The passenger is placed at the start of the get-off path before the object is activated,
		// so it appears there.
		clampedParam = WrapValue(passedTime + offSet, 0f, 1f, wrapMode);
		transform.position = getOffSpline.GetPositionOnSpline(clampedParam);
		transform.rotation = getOffSpline.GetOrientationOnSpline(clampedParam);
		gameObject.SetActive(true);
		SetWalkState();
		inGetOnState = false;
		inGetOffState = true;
	}
	
	
	void OnCollisionEnter(Collision collision) {
		Debug.Log("On COllision Enter "+collision.gameObject.name);
		// Matching is by name, so any object named like the car counts as a hit.
		if(collision.gameObject.name == (Car.GetInstance().gameObject.name)){
			GameData.isGameOver = true;
			GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[0]);
			if(GameData.isOnSound){
				if(hitSound != null){
					hitSound.Play();
				}
				if(groanSound != null){
					groanSound.Play();
				}
			}
			// The device vibrates whatever the sound setting.
			Handheld.Vibrate();
		}
	}
}

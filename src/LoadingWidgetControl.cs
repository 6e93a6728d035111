/*
 * Animates a loading bar that fills in two seconds, because percent grows by 0.5 per second and is
 * clamped at 1. The tiled sprite's width and the car's x position both follow percent.
 * DontDestroyOnLoad keeps the object through scene loads. Other code reaches it through the static
 * instance and removes it with DestroyLoadingGameObject.
 */
using UnityEngine;

public class LoadingWidgetControl : MonoBehaviour {
	public tk2dTiledSprite tileSprite;
	private Vector2 dimensionsVector;
	public int LimitLength;
	public float percent;
	public GameObject loadingCar;
	public Vector2 limitPosition;
	public Vector3 loadingCarPosition;
	private static LoadingWidgetControl instance = null;
	public static LoadingWidgetControl GetInstance()
	{
		return instance;
	}
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		dimensionsVector = tileSprite.dimensions;
		// Setting the width to zero makes the bar start empty.
		dimensionsVector.x = 0;
		DontDestroyOnLoad(gameObject);
		loadingCarPosition = loadingCar.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		percent += 0.5f*Time.deltaTime;
		percent = Mathf.Clamp01(percent);
		dimensionsVector.x = LimitLength * percent;
		tileSprite.dimensions = dimensionsVector;
		// limitPosition.x is the start x and limitPosition.y the end x. With -1 and 1, a percent
		// of 0.5 puts the car at 0.
		loadingCarPosition.x = percent * (limitPosition.y-limitPosition.x)+limitPosition.x;
		loadingCar.transform.localPosition = loadingCarPosition;
	}
	
	public void DestroyLoadingGameObject()
	{
		Debug.Log("Destroy Loading GameObject");
		Destroy(gameObject);
	}
}

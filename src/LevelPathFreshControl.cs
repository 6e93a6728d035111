/*
 * Tracks the car's progress along the whole route as one 0–1 fraction. Start splits the range
 * between the get-on and get-off paths in proportion to their lengths. Each frame, Update takes
 * the car's closest parameter on one path, chosen by emptyBus, maps it into that path's share and
 * passes the result to GameMain.FreshTargetPosition.
 */
using UnityEngine;

public class LevelPathFreshControl : MonoBehaviour {
	public CountSplineLength getOnStationPath;
	public CountSplineLength getOffStationPath;
	public float[] splinePercents;
	public float currentPercent;
	private static LevelPathFreshControl instance;
	public static LevelPathFreshControl GetInstance()
	{
		return instance;
	}
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		float getOnLength = getOnStationPath.GetLength();
		float getOffLength = getOffStationPath.GetLength();
		// Path lengths of 30 and 10 give shares of 0.75 and 0.25. splinePercents needs at least
		// two elements.
		splinePercents[0] = getOnLength/(getOnLength+getOffLength);
		splinePercents[1] = getOffLength/(getOnLength+getOffLength);
	}
	
	// Update is called once per frame
	void Update () {
		if(Car.GetInstance().emptyBus){
			currentPercent = getOnStationPath.spline.GetClosestPointParam(Car.GetInstance().gameObject.transform.position, 5, 0, 1, 0.01f);
			currentPercent = currentPercent*splinePercents[0];
		}
		else{
			currentPercent = getOffStationPath.spline.GetClosestPointParam(Car.GetInstance().gameObject.transform.position, 5, 0, 1, 0.01f);
			// The get-off share starts where the get-on share ends. A parameter of 0.5 with shares
			// 0.75 and 0.25 gives 0.5 × 0.25 + 0.75 = 0.875.
			currentPercent = currentPercent * splinePercents[1] + 1 * splinePercents[0];
		}
		GameMain.GetInstance().FreshTargetPosition(currentPercent);
	}
}

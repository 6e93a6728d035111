/*
 * Sets up the passenger paths when a level starts. It moves the get-off path under the get-off
 * StopStage while keeping its local pose. It turns each spline's length into a speed as a fraction
 * per second. It gives each passenger an on/off spline pair, starting at a random index and
 * wrapping around. StopStage.getOffArea must already be set, which happens in StopStage.Awake.
 */
using UnityEngine;

public class RandomSpline : MonoBehaviour {
	public float walkSpeed = 1.0f;
	public GameObject getOffPathGameObject;
	public CountSplineLength[] getOnSplines;
	public CountSplineLength[] getOffSplines;
	public float[] getOnSpeed;
	public float[] getOffSpeed;
	public PassagerControl[] passagers;
	
	private static RandomSpline instance = null;
	public static RandomSpline GetInstance()
	{
		return instance;
	}
	void Awake()
	{
		instance = this;
	}
	void Start () {
		Vector3 myPos = getOffPathGameObject.transform.localPosition;
		Quaternion myRot = getOffPathGameObject.transform.localRotation;
		// Assigning parent keeps the world pose by default, so the saved local position and
		// rotation are restored afterwards.
		getOffPathGameObject.transform.parent = StopStage.getOffArea.transform;
		getOffPathGameObject.transform.localPosition = myPos;
		getOffPathGameObject.transform.localRotation = myRot;
		
		int splineStart = Random.Range(0, getOnSplines.Length);
		int tempIndex = 0;
		for(int i=0; i<getOffSplines.Length; i++){
			// A length of 10 with walkSpeed 1 gives 0.1 per second, so the walk takes 10 seconds.
			getOffSpeed[i] = 1.0f/(getOffSplines[i].GetLength()/walkSpeed);
		}
		for(int i=0; i<getOnSplines.Length; i++){
			getOnSpeed[i] = 1.0f/(getOnSplines[i].GetLength()/walkSpeed);
		}
		for(int i=0; i<getOnSplines.Length; i++){
			// With 3 splines and splineStart 2, passengers 0, 1 and 2 get indices 2, 0 and 1.
			// passagers and the get-off arrays need at least getOnSplines.Length elements.
			tempIndex = (i+splineStart)%getOnSplines.Length;
			passagers[i].InitSpline(getOnSplines[tempIndex].spline, getOnSpeed[tempIndex], getOffSplines[tempIndex].spline, getOffSpeed[tempIndex]);
		}
	}
	// Update is called once per frame
	void Update () {
	}
}

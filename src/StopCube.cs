/*
 * A trigger at a parking spot that measures how long the car's parking collider stays inside.
 * Enter records the car's rigidbody object. Stay adds up the time. Exit resets it, disables the
 * door toggle and clears stage.winOver, so the stop can be won again. StopStage reads time and
 * hitObject.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {
	public float time=0;
	public GameObject hitObject;
	public StopStage stage;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		if(time > 0 && time <= 2)
		{
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "CarParkingCollider"){
			hitObject = other.attachedRigidbody.gameObject;
		}
	}
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name == "CarParkingCollider"){
			// OnTriggerStay runs once per physics step, so fixedDeltaTime is added. At 0.02, one
			// second is reached after 50 steps.
			time += Time.fixedDeltaTime;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name == "CarParkingCollider"){
			time = 0;
			GameMain.GetInstance().SetDoorToggleEnable(false);
			stage.winOver = false;
		}
	}
}

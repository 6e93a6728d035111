/*
 * A parking area, registered in a static field as the get-on or get-off stop according to
 * isGetOnArea. Update waits until both cubes have held the car for more than a second. If the
 * car's yaw is then within 20 degrees of the area's, it sets winOver and enables the door toggle
 * when the bus state fits: empty at the get-on stop, loaded at the get-off stop. StopCube clears
 * winOver when the car leaves.
 */
using UnityEngine;

public class StopStage : MonoBehaviour {
	public StopCube cube1;
	public StopCube cube2;
	public bool isShowCube = false;
	public bool winOver = false;
	public bool isGetOnArea = true;
	private string notice;
	public static StopStage getOnArea;
	public static StopStage getOffArea;
	// Use this for initialization
	void Awake(){
		if(isGetOnArea){
			getOnArea = this;
		}
		else{
			getOffArea = this;
		}
	}
	void Start () {
		if(!isShowCube)
		{
			cube2.renderer.enabled = false;
			cube1.renderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!winOver && !GameData.isGameOver && cube1.time > 1 && cube2.time > 1){
			// Yaw values wrap at 360, so both ends are accepted. An area at 350 and a car at 5
			// differ by 345, which is above 340 and passes. cube2.hitObject is set when the car
			// enters cube2.
			float angle = Mathf.Abs(transform.eulerAngles.y - cube2.hitObject.transform.eulerAngles.y);
			if(angle < 20 || angle > 340){
				winOver = true;
				if(isGetOnArea){
					if(Car.GetInstance().emptyBus){
						//show the door open Button
						GameMain.GetInstance().SetDoorToggleEnable(true);
					}
				}
				else{
					if(!Car.GetInstance().emptyBus){
						//show the door open Button
						GameMain.GetInstance().SetDoorToggleEnable(true);
					}
				}
			}
		}
	}
	void OnGUI()
	{
	}
}

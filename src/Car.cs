/*
 * Bus controller that acts as a singleton and ends the game if it falls below y = -1. It runs
 * boarding and alighting as chains over the Passager-tagged objects, and opening the door starts
 * one chain depending on emptyBus. Each Next call advances currentPassagerIndex and starts the
 * next passenger's PassagerControl step. After the last passenger, boarding enables the door
 * toggle and alighting shows the win menu.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	//前左
	public WheelCollider wfl;
	//前右
	public WheelCollider wfr;
	//后左
	public WheelCollider wbl;
	//后右
	public WheelCollider wbr;

	//右灯光
	public tk2dSprite rightLight;
	//左灯光
	public tk2dSprite leftLight;
	//汽车制动扭距
	public float nowCarBreakToque = 0;
	//动轮声音
	public AudioSource motoSound;
	//最大方向
	public float maxSteer = 30f;
	//最大马力
	public float maxMoto = 10f;
	//制动扭距
	public float carBreakToque = 5f;
	//空车
	public bool emptyBus = true;
	//相机对象
	public GameObject godPoint;
	//司机相机
	public Camera fistCamera;

	//红绿灯状态
	public int trafficLightState=0;

	private static Car instance;

	public GameObject[] passagers;
	public int currentPassagerIndex = 0;

	public bool inGetOffArea = false;

	public static Car GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
		// The fixed name "Car" is what collision handlers such as DogControl compare against.
		gameObject.name = "Car";
		fistCamera.gameObject.SetActive(false);
	}

	void Start () {
		// The passenger array is gathered once here, and both chains walk it in the same order.
		nowCarBreakToque = carBreakToque;
		//先下后上
		passagers = GameObject.FindGameObjectsWithTag("Passager");
	}

	void Update () {
		
		if(transform.position.y < -1){
			GameData.isGameOver = true;
		}


	}
	/**
	 * 开门
	 **/
	public void OpenDoor(){
		//是空车
		if(emptyBus){
			BeginGetOnCar();
		} else {
			BeginGetOffCar();
		}
	}
	/*
	 * 关门
	 */
	public void CloseDoor(){

	}
	//开始上车
	public void BeginGetOnCar(){
		currentPassagerIndex = 0;
		passagers[currentPassagerIndex].GetComponent<PassagerControl>().BeginGetOnCar();
	}
	//下一个乘客上车
	public void NextPassagerGetOn(){
		emptyBus = false;
		// Puts the passenger's parent under the bus so it rides along; alighting detaches
		// it again.
		passagers[currentPassagerIndex].transform.parent.gameObject.transform.parent = gameObject.transform;

		// Boarded passengers are hidden while they ride.
		passagers[currentPassagerIndex].gameObject.SetActive(false);
		currentPassagerIndex++;
		// When the last passenger is aboard, GameMain re-enables the door toggle so the door can
		// be opened for alighting.
		if(currentPassagerIndex < passagers.Length){
			passagers[currentPassagerIndex].GetComponent<PassagerControl>().BeginGetOnCar();
		}
		else{
			//全部上车 可以下车了
			GameMain.GetInstance().SetDoorToggleEnable(true);
		}
	}
	//开始下车
	public void BeginGetOffCar(){
		currentPassagerIndex = 0;
		passagers[currentPassagerIndex].transform.parent.gameObject.transform.parent = null;
		passagers[currentPassagerIndex].GetComponent<PassagerControl>().BeginGetOffCar();
	}
	//下一个乘客下车
	public void NextPassagerGetOff(){
		passagers[currentPassagerIndex].transform.parent.gameObject.transform.parent = null;

		currentPassagerIndex++;
		if(currentPassagerIndex < passagers.Length){
			passagers[currentPassagerIndex].gameObject.SetActive(true);
			passagers[currentPassagerIndex].GetComponent<PassagerControl>().BeginGetOffCar();
		}
		else{
			// When the last passenger has alighted, the game is stopped and won, and the WinMenu
			// prefab is loaded from Resources and parented under tk2dUIManager.
			GameData.isStop = true;
			//全部下车 胜利
			GameData.isWin = true;
			GameObject uiManager = GameObject.Find ("tk2dUIManager");
			GameObject tempMenu  = (GameObject)Instantiate(Resources.Load("Prefab/WinMenu"));
			tempMenu.transform.parent = uiManager.transform;
		}
	}
}

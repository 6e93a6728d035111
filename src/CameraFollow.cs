/*
 * Keeps the camera at the control point's height and within changeValue of it on x and z, then
 * aims it at the target. Nothing happens until SetIn has been called and isGod is set.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	//目标 对象
	public GameObject target;
	//相机位置控制点
	public GameObject godPoint;
	//是否是自身控制
	public bool isGod = false;
	//开始时是否 开始设置相机控制点
	private bool hasPoint = false;
	public float changeValue = 1f;
	// Use this for initialization
	void Start (){
	}
	
	public void SetIn(){
		hasPoint = true;
	}
	
	/// <summary>
	/// Runs in LateUpdate, so it uses positions after this frame's movement.
	/// </summary>
	void LateUpdate(){
		if(hasPoint && isGod){
			
			Vector3 tempPosition  = Vector3.zero;
			tempPosition.y = godPoint.transform.position.y;
			tempPosition.x = transform.position.x;
			tempPosition.z = transform.position.z;
			
			//前后左右四个方向上最大移动距离
			if(transform.position.x -  godPoint.transform.position.x > changeValue){
				// Clamps the offset: control point x = 10, changeValue = 1 and camera x = 12.5
				// give 11.
				tempPosition.x = godPoint.transform.position.x + changeValue;
			}
			if(transform.position.x -  godPoint.transform.position.x < -changeValue){
				tempPosition.x = godPoint.transform.position.x - changeValue;
			}
			if(transform.position.z -  godPoint.transform.position.z > changeValue){
				tempPosition.z = godPoint.transform.position.z + changeValue;
			}
			if(transform.position.z -  godPoint.transform.position.z < -changeValue){
				tempPosition.z = godPoint.transform.position.z - changeValue;
			}
			//设置相机位置
			transform.position =  tempPosition;
			//相机始终看向目标对象
			transform.LookAt(target.transform);
		}
	}
}

/*
 * Turns a wheel-like dial by touch. Start stores the dial's screen center. Update latches the
 * first touch that begins on the collider. On each later frame it adds the signed angle that
 * finger swept around the center to angle, clamps it to ±360 and applies it as a Z rotation. Once
 * the finger lifts, angle returns toward zero at backSpeed degrees per second. The sprite is drawn
 * at 60% alpha when idle and opaque while held.
 */
using UnityEngine;

public class PanCtrl : MonoBehaviour {
	public float backSpeed = 50;
	public float angle;
	private float nowAngle;
	private Vector2 panCenter;
	private Vector2 cPoint;
	private Vector2 sPoint;
	public Camera UIcamera;
	private bool isTouch=false;
	private int fId;
	private int touchIndex=-1;
	private Touch nowTouch;
	private tk2dSprite sprite;

	// Use this for initialization
	void Start () {
		// The center is computed only once, so moving the dial or the camera after Start is not
		// reflected.
		Vector3 temp = UIcamera.WorldToScreenPoint(transform.position);
		panCenter.Set(temp.x, temp.y);
		sprite = GetComponent<tk2dSprite>();
		sprite.color = new Color(1,1,1,0.6f);
	}
	
	// Update is called once per frame
	void Update () {
		if (isTouch==false)
		{
			for (int i = 0;i<Input.touchCount;i++)
			{
				Touch touch = Input.GetTouch(i);
				Ray ray = UIcamera.ScreenPointToRay(touch.position);
				RaycastHit hitInfo;
				// collider.Raycast tests only this object's collider, so touches on other objects
				// are ignored.
				bool hit = collider.Raycast(ray, out hitInfo, 100000000);
				// Only a touch in its Began phase over the dial is latched. The fingerId is kept
				// because touch indices can change between frames.
				if (hit==true&&touch.phase==TouchPhase.Began)
				{
					isTouch=true;
					sprite.color = Color.white;
					fId=touch.fingerId;
					nowTouch=touch;
					touchIndex=i;
					cPoint.Set(nowTouch.position.x,nowTouch.position.y);
					cPoint = cPoint-panCenter;
					// Starting sPoint at the same vector makes the first frame's swept angle zero.
					sPoint = cPoint;
					break;
				}
				
				
			}
		}
		else
		{
			for (int i = 0;i<Input.touchCount;i++)
			{
				Touch touch = Input.GetTouch(i);
				if ((touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled) && touch.fingerId==fId)
				{
					isTouch=false;
					sprite.color = new Color(1,1,1,0.6f);
					break;
					
				}
				
			}
		}
		
		if (isTouch==true)
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.fingerId==fId)
				{
					cPoint=touch.position;
				}
			}
			cPoint=cPoint-panCenter;
			int direction = 0;
			// Vector2.Angle is unsigned, so the sign of the cross product supplies the direction
			// of turn.
			if (sPoint.x*cPoint.y - sPoint.y*cPoint.x > 0)
			{
				direction = 1;
			}
			else
			{
				direction = -1;
			}
			// Vector2.Angle returns 0–180 degrees without a sign. Moving from (1,0) to (0,1) gives
			// a positive cross product, so 90 is added. With no movement, the result is -1 × 0 =
			// 0.
			nowAngle = direction * Vector2.Angle(cPoint,sPoint);
			angle+=nowAngle;
			nowAngle=0;
			sPoint = cPoint;
			
			// Limits the dial to one full turn each way.
			if (angle>360)
			{
				angle=360;
			}
			if (angle<-360)
			{
				angle=-360;
			}
		
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		}
		else
		{
			// Ceil treats any angle above -1 and up to 0 as settled. An angle of 0.3 ceils to 1
			// and is still reduced, while -0.5 ceils to 0 and is left unchanged.
			if (Mathf.Ceil(angle)>0)
			{
				angle-=backSpeed*Time.deltaTime;
			}
			if (Mathf.Ceil(angle)<0)
			{
				angle+=backSpeed*Time.deltaTime;
			}
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		}
	}
}

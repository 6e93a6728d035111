/*
 * Drives clock hands from the system clock every frame and replays a chime once during the first
 * minute after each quarter hour. Minutes and 12-hour hours become x-axis angles applied to every
 * hand in both arrays. playSound lets the chime fire once per window and re-arms it outside the
 * window.
 */
using UnityEngine;

public class BigBenControl: MonoBehaviour {
	public AudioSource sound;
	public GameObject[] minuteHands;
	public GameObject[] hourHands;
	public float minute ;
	public float hour;
	public Vector3 minuteHandRotation;
	public Vector3 hourHandRotation;
	public bool playSound ;
	
	
	// Use this for initialization
	void Start () {
		minuteHandRotation = Vector3.zero;
		hourHandRotation = Vector3.zero;
		playSound = true;
		//音乐
		sound.mute = ! GameData.isOnSound;
		sound.volume = GameData.soundValue;
		sound.Play() ;
	
	}
	
	// Update is called once per frame
	void Update () {
		// Minutes are fractional, so 14:30:30 gives 30.5 and hour becomes 2 + 30.5/60 ≈ 2.51.
		minute = System.DateTime.Now.Minute+(System.DateTime.Now.Second /60f);
		if(System.DateTime.Now.Hour > 12)
			hour = (System.DateTime.Now.Hour-12f) + minute/60f;
		else
			hour = System.DateTime.Now.Hour + minute/60f;
		// Six degrees per minute, counted down from 360: 30.5 minutes gives x = 177.
		minuteHandRotation.x =   360 - ( minute * 6);
		
		//判断整点半点刻点 播放音乐
		if((minute >0 && minute<1)
			||(minute>15 && minute<16)
			||(minute>30 && minute<31)
			||(minute>45 && minute<46)
			){
			if(playSound){
				sound.Play();
				playSound = false;
			}
			
		} else {
			playSound = true;
		}
		for(int i=0; i < minuteHands.Length;i++){
			minuteHands[i].transform.localRotation = Quaternion.Euler(minuteHandRotation);
		}
		hourHandRotation.x =   360 - (hour * 30);
		for(int i=0; i < hourHands.Length;i++){
			hourHands[i].transform.localRotation = Quaternion.Euler(hourHandRotation);
		}
		
	
	}
}

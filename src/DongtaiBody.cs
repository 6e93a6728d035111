using UnityEngine;

public class DongtaiBody : MonoBehaviour {
	//撞击声
	public AudioSource hitSound;
	//是否与车撞击
	private bool hasHit;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision) {
		// hasHit limits the gameTime penalty of 3 and the sound to the first contact with the car.
		if(!hasHit && collision.gameObject.name == "Car"){
			GameData.gameTime -= 3;
			if(GameData.isOnSound){
				hitSound.volume = GameData.soundValue;
				hitSound.Play();
			}
			hasHit = true;
		}
	}
}

/*
 * Wandering dog that, while the game runs, picks a random state every stateChangeSpeedTime
 * seconds. The state sets the animator's DogWalkState (1 walk, 0 stand, -0.2 look left, -0.5 look
 * right) and the mover's inWalking flag. Non-trigger colliders entering its trigger raise
 * stopMoving and halt it, and walking resumes when the count returns to zero. Hitting the object
 * named Car ends the game with a bark and a vibration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DogControl : MonoBehaviour {
	public GameObject dogGameobject;

	public Animator dogAnimator;

	public float currentState;
	public bool inWalkState;
	public float stateLeftTime;

	public ObstacleDogControl dotSplineAnimator;

	// Use this for initialization
	void Start () {
		dotSplineAnimator.inWalking = false;
		// Zero makes the first running frame choose a state at once.
		stateLeftTime = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameData.isStop && !GameData.isGameOver) {
			stateLeftTime -= Time.deltaTime;
			if (stateLeftTime <= 0) {
				// Adding instead of resetting carries any overshoot into the next interval.
				stateLeftTime += stateChangeSpeedTime;
				// The value is sorted into bands: -0.7 looks right, -0.25 looks left, 0.3 walks
				// and -0.05 stands.
				currentState = Random.Range(-1f,1f);
				if(currentState <=-0.4f){
				SetLookRightState();
				}else if(currentState <= -0.1f){
				SetLookLeftState();
				}else if(currentState >0){
				SetWalkState();
				}
				else{
				SetStandState();
				}
			
			}
		}
		else{
			if(inWalkState){
				SetStandState();
			}
		}
	}

	public float stateChangeSpeedTime = 5f;

	public void SetWalkState(){
			// Walking is refused while any blocking collider is inside the trigger.
			if (dotSplineAnimator.stopMoving == 0) {
				inWalkState = true;
				dotSplineAnimator.inWalking = true;		
					currentState = 1f;
				dogAnimator.SetFloat("DogWalkState",currentState);
			} else {
				SetStandState();
			}

	}
	public void SetStandState(){
			inWalkState = false;
			dotSplineAnimator.inWalking = false;

			currentState = 0f;
		dogAnimator.SetFloat("DogWalkState",currentState);
	}
	public void SetLookRightState(){
		inWalkState = false;
		dotSplineAnimator.inWalking = false;
		
		currentState = 0f;
		dogAnimator.SetFloat("DogWalkState",currentState);
		StartCoroutine(StartSetLookRightState());



		
	}
	IEnumerator StartSetLookRightState(){
		
			// The 0 set first holds for 0.1 s before -0.5 replaces it. A state set in between is
			// overwritten when this resumes.
			yield return new WaitForSeconds(0.1f);
			currentState = -0.5f;
			dogAnimator.SetFloat("DogWalkState",currentState);



	}

	public void SetLookLeftState(){
		inWalkState = false;
		dotSplineAnimator.inWalking = false;
		
		currentState = 0f;
		dogAnimator.SetFloat("DogWalkState",currentState);
		currentState = -0.2f;
		dogAnimator.SetFloat("DogWalkState",currentState);
	}

	void OnTriggerEnter(Collider other) {
		if(!other.isTrigger){
			dotSplineAnimator.stopMoving ++;
			SetStandState();
		}
		
		
	}
	void OnTriggerExit(Collider other) {
		if(!other.isTrigger){
			dotSplineAnimator.stopMoving --;
			if(dotSplineAnimator.stopMoving == 0){
				SetWalkState();
			}
		}
	}
	void OnCollisionEnter(Collision collision) {
		
		if(collision.gameObject.name == "Car"){
			GameData.isGameOver = true;
			GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[1]);
			if(GameData.isOnSound){
				dotSplineAnimator.barkSound.volume = GameData.soundValue;
				dotSplineAnimator.barkSound.Play();
			}
			Handheld.Vibrate();
		}
	}
}

/*
 * Reveals a hidden picture and caption through a box-opening animation. Start hides both. OpenBox
 * plays "Open" and starts ShowPic. After half of the given time, ShowPic shows the caption sliding
 * down into place and the picture growing from zero, each over the full time. OpenBox returns the
 * time it was given.
 */
using UnityEngine;
using System.Collections;

public class StartSurfaceButtonControl : MonoBehaviour {
	public tk2dSprite t_Pic;
	public tk2dSprite t_txt;
	public tk2dSpriteAnimator animator;
	
	public float deltaTime =1;
	
	void Start () {
		HidePic();
	}
	void Update () {
	
	}
	
	public void HidePic()
	{
		animator.GetComponent<tk2dSpriteAnimator>().Stop();
		t_Pic.transform.localScale = Vector3.zero;
		t_txt.transform.localScale = Vector3.zero;
	}
	
	public float OpenBox(float time=1)
	{
		//scale from 0 to 1s and sleep for 0.5s for opening
		deltaTime = time; 
		
		animator.GetComponent<tk2dSpriteAnimator>().Play("Open");
		StartCoroutine(ShowPic(deltaTime));
		
		return deltaTime;
	}

	IEnumerator ShowPic(float sec)
	{
		yield return new WaitForSeconds(sec*0.5f); //keep the animation to 0.5s
		t_txt.transform.localScale = Vector3.one;
		// MoveFrom animates from the given position to the current one, so the caption drops 0.08
		// units into place.
		iTween.MoveFrom(t_txt.gameObject, new Vector3(t_txt.transform.position.x, t_txt.transform.position.y + 0.08f, t_txt.transform.position.z), sec); 
		
		t_Pic.transform.localScale = Vector3.one;
		iTween.ScaleFrom(t_Pic.gameObject, Vector3.zero, sec);
	}
	
}

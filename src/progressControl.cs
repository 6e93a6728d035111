/*
 * A progress bar that adds one percent every mytime × 30 frames, up to 100, and sets its width to
 * that fraction of maxWidth. If mytime is 0, an error is logged every frame.
 */
using UnityEngine;

public class progressControl : MonoBehaviour {
	public tk2dTiledSprite progressSprite;
	private Vector2 dimensionsVector;
	public float maxWidth;
	public float currentPercent;
	public int mytime=1;
	public int count=0;
	
	// Use this for initialization
	void Start () {
		dimensionsVector = progressSprite.dimensions;
	}
	
	// Update is called once per frame
	void Update () {
		count=mytime*30;
		if (currentPercent>=100)
		{
			currentPercent=100;
		}
		if (count!=0)
		{
			// With mytime 1, a step comes every 30 frames, so filling from zero takes 3000 frames.
			// The width changes only on those frames.
			if (Time.frameCount%count==0)
			{
				currentPercent = Mathf.Min(currentPercent + 1, 100);
				dimensionsVector.x = (currentPercent / 100)*maxWidth;
				progressSprite.dimensions = dimensionsVector;
			}
		}
		else
		{
			Debug.Log("progress is wrong");
		}
	}
}

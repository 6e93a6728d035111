using UnityEngine;

public class ObstacleDogControl : MonoBehaviour {
	public Spline spline;
	//每秒走过的路径比例
	public float speed = 0.05f;
	public bool inWalking = false;
	//触发器中实体碰撞体的数量
	public int stopMoving = 0;
	public AudioSource barkSound;
	private float passedTime;

	// Update is called once per frame
	void Update () {
		if(inWalking){
			// Loops round the path.
			passedTime = Mathf.Repeat(passedTime + Time.deltaTime * speed, 1f);
			transform.position = spline.GetPositionOnSpline(passedTime);
			transform.rotation = spline.GetOrientationOnSpline(passedTime);
		}
	}
}

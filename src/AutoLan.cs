using UnityEngine;

public class AutoLan : MonoBehaviour {
	private float angle = 220f;
	private int dir = 1;
	public float speed = 20f;

	// Use this for initialization
	void Start () {
		angle = Random.Range(220, 300);
	}

	// Update is called once per frame
	void Update () {
		// Applied before the clamp below, so one frame may show up to one step past 220–300.
		transform.localRotation = Quaternion.Euler(new Vector3(0f, angle, 0f));
		//在220到300度之间来回转动
		if(angle < 220f){
			dir = 1;
			angle = 220f;
		}
		if(angle > 300f){
			dir = -1;
			angle = 300f;
		}
		angle += dir * speed * Time.deltaTime;
	}
}

using UnityEngine;

public class CountSplineLength : MonoBehaviour {
	public Spline spline;
	//长度的采样段数
	private const int segments = 100;

	/// <summary>
	/// Adds up the distances between points sampled along the spline.
	/// </summary>
	public float GetLength(){
		float length = 0f;
		Vector3 last = spline.GetPositionOnSpline(0f);
		for(int i = 1; i <= segments; i++){
			Vector3 next = spline.GetPositionOnSpline((float)i / segments);
			length += Vector3.Distance(last, next);
			last = next;
		}
		return length;
	}
}

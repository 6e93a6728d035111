/*
 * One-time overlay. The PlayerPrefs "Display" flag destroys it on later runs, and clicks step from
 * the first widget to the second and then destroy it.
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour {

	public GameObject[] widgets;

	private int currentWidgetIndex;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Display", -1) == 1) {
			Destroy (gameObject);		
		} else {
			PlayerPrefs.SetInt ("Display", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			OnDestroyDisplay ();
		}
	}

	private void OnGUI(){
	}

	private void OnDestroyDisplay(){
		// Needs at least two widgets; a widget is hidden by setting its scale to zero.
		if (currentWidgetIndex == 0) {
			widgets [0].transform.localScale = Vector3.zero;
			widgets [1].transform.localScale = Vector3.one;
			currentWidgetIndex = 1;
		} else {
			Destroy (gameObject);
		}
	}


}

/*
 * Raises a tip once when a nearby object comes into view. OnWillRenderObject stamps curTime
 * whenever a camera renders the object. Update treats a changed stamp as visible and shows tipName
 * through GameMain if the object is within 40 units of the car. Once inCameraView is true, nothing
 * here resets it.
 */
using UnityEngine;

public class IsRendering : MonoBehaviour {
    public bool inCameraView;
    public string tipName;
    public float lastTime;
    public float curTime;
    public float distance;
    void Update()
    {
        if (inCameraView == false && Car.GetInstance() != null)
        {
            if (lastTime != curTime)
            {
                distance = Vector3.Distance(gameObject.transform.position, Car.GetInstance().gameObject.transform.position);
                if (distance < 40)
                {
                    inCameraView = true;
                    GameMain.GetInstance().OnShowTip(tipName);
                }
            }else
            {
                inCameraView = false;
            }
            lastTime = curTime;
        }
    }

    void OnWillRenderObject()
    {
        curTime = Time.time;
    }
}

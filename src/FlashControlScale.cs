/*
 * Makes an object pulse and spin every frame. Start copies the x scale onto all three axes. Update
 * then grows or shrinks that uniform scale by scaleSpeed, reversing past 1.1 or below 0.9, and
 * subtracts rotateSpeed from the z angle. The steps are per frame and not scaled by time.
 */
using UnityEngine; 

public class FlashControlScale : MonoBehaviour { 

    public Vector3 localScale;
    public float currentScale;
    public float rotateSpeed;
    public float currentRotateAxis;
    public int upOrDown;
    int i = 5;
    public int flashSpeed = 10;
    public float scaleSpeed = 0.01f;
    public float deltaTime = 0.5f;
	void Start () {
        currentScale = gameObject.transform.localScale.x;
        gameObject.transform.localScale = Vector3.one * currentScale;
        Debug.Log("FlashControlScale :  "+ gameObject.name + " Root : " + gameObject.transform.root.gameObject.name);
        upOrDown = 1;
	} 
	
	// Update is called once per frame 
	void Update () { 

        // The direction flips only after a bound is crossed. With scaleSpeed 0.01 and a start of
        // 1.0, the scale reaches about 1.11 before it turns.
        if (currentScale >1.1f && upOrDown == 1)
        {
            upOrDown = -1;
        }
        if (currentScale < 0.9f && upOrDown == -1)
        {
            upOrDown = 1;
        }
        currentScale += scaleSpeed * upOrDown;
        gameObject.transform.localScale = Vector3.one * currentScale;

        currentRotateAxis -= rotateSpeed;
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, currentRotateAxis);
	} 
} 

/*
 * Pulses the object's x and y scale together and can spin it about z.
 */
using UnityEngine;

public class ScaleBox : MonoBehaviour {

    [SerializeField] private float ScaleSpeed = 1f;
    [SerializeField] private float ScaleRate = 1f;

    [SerializeField] bool canRotate;
    [SerializeField] float RotateSpeed;

    Vector3 FirstScale;
    float scale;

    void Start ()
    {
        FirstScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {

        // Scale swings between the starting x scale and that plus ScaleRate. With start 1, rate 1
        // and speed 1, scale is 2 at time 1 and back to 1 at time 2; z is always 1.
        scale = FirstScale.x + Mathf.PingPong(Time.time * ScaleSpeed, ScaleRate);
        transform.localScale = new Vector3(scale, scale, 1);

        if (canRotate)
        {
            transform.eulerAngles += new Vector3(0, 0, RotateSpeed * Time.deltaTime);
        }
	}
}

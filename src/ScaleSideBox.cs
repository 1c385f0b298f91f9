using UnityEngine;

public class ScaleSideBox : MonoBehaviour
{

    [SerializeField] float firstWait;
    [SerializeField] private float ScaleSpeed_X = 1f;
    [SerializeField] private float ScaleRate_X = 1f;
    [SerializeField] private float ScaleSpeed_Y = 1f;
    [SerializeField] private float ScaleRate_Y = 1f;

    [SerializeField] bool canRotate;
    [SerializeField] float RotateSpeed;

    Vector3 FirstScale;
    Vector2 scale;

    bool scaleActive;
    float activeTime;

    void Start()
    {
        FirstScale = transform.localScale;
        // Scaling and rotation stay off until firstWait seconds have passed.
        Invoke("ActiveMovement", firstWait);
    }

    void ActiveMovement()
    {
        activeTime = Time.time;
        scaleActive = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (scaleActive)
        {
            // The time movement began is subtracted so each ping-pong starts from its lowest value
            // then. X and Y scale independently, each ranging from its starting value up to that
            // value plus its rate.
            scale.x = FirstScale.x + Mathf.PingPong((Time.time - activeTime) * ScaleSpeed_X, ScaleRate_X);
            scale.y = FirstScale.y + Mathf.PingPong((Time.time - activeTime) * ScaleSpeed_Y, ScaleRate_Y);
            transform.localScale = new Vector3(scale.x, scale.y, 1);

            if (canRotate)
            {
                transform.eulerAngles += new Vector3(0, 0, RotateSpeed * Time.deltaTime);
            }
        }
    }
}

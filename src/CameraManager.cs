/*
 * Moves this rig up to follow a target during play and shakes the child camera around its local
 * origin for a set time. It also swaps the background colour and pins the rig's height at
 * GameManager.EndPos.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

    [SerializeField] private Transform Target;
    [SerializeField] private Camera MainCamera;
    [SerializeField] private Color[] Colors;
    [SerializeField] private float ShakeTime = 0.3f;
    [SerializeField] private float ShakeAmount = 0.3f;

    /// <summary>
    /// Seconds of shake left: Shake sets it to ShakeTime, and Update counts it down.
    /// </summary>
    float ShakeLeft;

    void Update()
    {
        // Follows the blue ball up during play and never down.
        if (GameManager.Enable && Target.position.y > transform.position.y)
        {
            transform.position = new Vector3(transform.position.x, Target.position.y, transform.position.z);
        }

        if (ShakeLeft > 0)
        {
            ShakeLeft -= Time.deltaTime;
            // On the frame the countdown passes zero (0.01 minus 0.016 gives -0.006), amount is 0,
            // so the camera snaps back to x and y 0.
            float amount = ShakeLeft > 0 ? ShakeAmount : 0f;
            MainCamera.transform.localPosition = new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), MainCamera.transform.localPosition.z);
        }
    }

    void SetColor(int num)
    {
        // num must be a valid index into Colors.
        MainCamera.backgroundColor = Colors[num];
    }

    void ColorChange(Color col)
    {
        MainCamera.backgroundColor = col;
    }

    void Shake()
    {
        ShakeLeft = ShakeTime;
    }

    /// <summary>
    /// Play has stopped (GameManager.Enable is off), so the camera stays at the END line.
    /// </summary>
    void Win()
    {
        transform.position = new Vector3(transform.position.x, GameManager.EndPos, transform.position.z);
    }
}

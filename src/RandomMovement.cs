/*
 * Wanders the object inside a local-space box: every 0.5 to 1.5 seconds it picks a new velocity of
 * up to 2 per axis, scaled by moveSpeed.
 */
using UnityEngine;

public class RandomMovement : MonoBehaviour
{
    public float moveSpeed;
    private float tChange;
    private float randomX;
    private float randomY;

    public float maxX = 6.1f;
    public float minX = -6.1f;
    public float maxY = 4.2f;
    public float minY = -4.2f;

    void Update()
    {
        if (Time.time >= tChange)
        {
            randomX = Random.Range(-2f, 2f);
            randomY = Random.Range(-2f, 2f);
            tChange = Time.time + Random.Range(0.5f, 1.5f);

        }

        transform.Translate(new Vector3(randomX, randomY, 0) * moveSpeed * Time.deltaTime);

        // An axis at or past its edge reverses, so the next frame heads back in; the clamp below
        // pulls back any overshoot.
        if (transform.localPosition.x >= maxX || transform.localPosition.x <= minX)
            randomX = -randomX;

        if (transform.localPosition.y >= maxY || transform.localPosition.y <= minY)
            randomY = -randomY;

        transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, minX, maxX), Mathf.Clamp(transform.localPosition.y, minY, maxY), transform.localPosition.z);
    }
}

/*
 * Destroys each object tagged "Obstacle" whose 2D collider enters this trigger.
 */
using UnityEngine;

public class ReviveCircle : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other)
    {
        if (other.CompareTag("Obstacle"))
        {
            Destroy(other.gameObject);
        }
	}
}

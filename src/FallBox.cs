/*
 * Repeatedly slides the object vertically by ChangePos, downward, or upward with Invers. Start
 * fixes the bounds and waits FirstWait seconds. MoveState then moves the object until it passes
 * PosB, pauses Wait seconds, snaps it back to PosA and restarts through Moveable. Update spins it
 * separately when Rotate is set.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FallBox : MonoBehaviour {

	public float ChangePos;
	public float speed = 0.1f;
	public float Wait = 0.5f;
	public bool Invers;
	public bool Rotate;
	public float FirstWait;
	private float PosA;
	private float PosB;

	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so FirstWait delays when the loop begins.
	/// </summary>
	public virtual IEnumerator Start () {
		if (Invers == false) {
			PosA = transform.position.y;
			PosB = transform.position.y-ChangePos;
		} else {
			PosA = transform.position.y;
			PosB = transform.position.y+ChangePos;
		}
			
		yield return new WaitForSeconds (FirstWait);
		Moveable();
	}
	public virtual void Update()
	{
		if (Rotate == true) {
			// Adds 500 degrees per second about z.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 500*Time.deltaTime);
		}
	}
	public virtual void Moveable () {
    		StartCoroutine (MoveState());
    }

	public virtual IEnumerator MoveState () {
		if (Invers == false) {
			while (transform.position.y>PosB) {
    			transform.position = new Vector3(transform.position.x, transform.position.y-speed * Time.deltaTime, transform.position.z);
    			yield return null;
    		}
    	} else {
    		while (transform.position.y<PosB) {
    			transform.position = new Vector3(transform.position.x, transform.position.y+speed * Time.deltaTime, transform.position.z);
    			yield return null;
    		}
    	}
    	
    	yield return new WaitForSeconds (Wait);
    	// The object jumps back to PosA rather than travelling there.
    	transform.position = new Vector3(transform.position.x, PosA, transform.position.z);
    	Moveable();
    }
}

/*
 * Swings the object horizontally around its starting x. Start records the bounds. MoveState then
 * runs one excursion out and back, flips Direction, waits Wait seconds and restarts itself through
 * Moveable, so left and right swings alternate forever.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CenterBox : MonoBehaviour {

	public float ChangePos;
	public float speed = 0.1f;
	public float Wait = 0.5f;
	private float FirstPos;
	private float PosA;
	private float PosB;
	private int Direction = -1; //-1 = Left and 1= Right

	public virtual void Start () {
		FirstPos = transform.position.x;
		// With x = 5 and ChangePos = 2, PosA is 3 and PosB is 7.
		PosA = transform.position.x-ChangePos;
		PosB = transform.position.x+ChangePos;
		Moveable();
	}
	public virtual void Moveable () {
    		StartCoroutine (MoveState());
    }

	public virtual IEnumerator MoveState () {
		if (Direction == -1) {
			while (transform.position.x>PosA) {
    			// speed is in units per second, and each loop may pass the bound by up to one
    			// frame's step.
    			transform.position = new Vector3(transform.position.x-speed * Time.deltaTime, transform.position.y, transform.position.z);
    			yield return null;
    		}
    		while (transform.position.x<FirstPos) {
    			transform.position = new Vector3(transform.position.x+speed * Time.deltaTime, transform.position.y, transform.position.z);
    			yield return null;
    		}
    	} 
    	
    	if (Direction == 1) {
			while (transform.position.x<PosB) {
    			transform.position = new Vector3(transform.position.x+speed * Time.deltaTime, transform.position.y, transform.position.z);
    			yield return null;
    		}
    		while (transform.position.x>FirstPos) {
    			transform.position = new Vector3(transform.position.x-speed * Time.deltaTime, transform.position.y, transform.position.z);
    			yield return null;
    		}
    	} 
    	
    	// Direction flips only after both blocks have been checked, so each pass runs exactly one
    	// of them.
    	if (Direction == -1) {
    		Direction = 1;
    	} else {
    		Direction = -1;
    	}
    	yield return new WaitForSeconds (Wait);
    	Moveable();
    }
}

/*
 * Slides the object horizontally by ChangePos, left or, with Invers, right, with optional vertical
 * drift, then teleports it back and repeats. Start stores the starting x and y, and Moveable
 * launches MoveState. MoveState steps the object until it passes PosB, waits Wait seconds,
 * restores both coordinates and calls Moveable again. Update spins the object separately when
 * Rotate is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GoBackBox : MonoBehaviour {

	public float ChangePos;
	public float speed = 0.1f;
	public float Wait = 0.5f;
	public bool Invers;
	public bool Angle;
	public float AngleSpeed = 0.1f;
	public bool AngleInvers;
	public bool Rotate;
	private float PosA;
	private float PosB;
	private float YPos;

	public virtual void Start () {
		// YPos is kept so the vertical drift from Angle never builds up across cycles.
		YPos = transform.position.y;
		if (Invers == false) {
			PosA = transform.position.x;
			PosB = transform.position.x-ChangePos;
		} else {
			PosA = transform.position.x;
			PosB = transform.position.x+ChangePos;
		}
			
		Moveable();
	}
	public virtual void Update()
	{
		if (Rotate == true) {
			// Spins at 500 degrees per second about z.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 500*Time.deltaTime);
		}
	}
	public virtual void Moveable () {
    		StartCoroutine (MoveState());
    }

	public virtual IEnumerator MoveState () {
		if (Invers == false) {
			while (transform.position.x>PosB) {
    			transform.position = new Vector3(transform.position.x-speed * Time.deltaTime, transform.position.y, transform.position.z);
    			if (Angle == true) {
    				// Moving left, y falls by AngleSpeed per second unless AngleInvers is set, and
    				// the right-moving branch mirrors this, so both directions trace the same
    				// slope.
    				if (AngleInvers == false) {
    					transform.position = new Vector3(transform.position.x, transform.position.y-AngleSpeed * Time.deltaTime, transform.position.z);
    				} else {
    					transform.position = new Vector3(transform.position.x, transform.position.y+AngleSpeed * Time.deltaTime, transform.position.z);
    				}
    			}
    			yield return null;
    		}
    	} else {
    		while (transform.position.x<PosB) {
    			transform.position = new Vector3(transform.position.x+speed * Time.deltaTime, transform.position.y, transform.position.z);
    			if (Angle == true) {
    				if (AngleInvers == false) {
    					transform.position = new Vector3(transform.position.x, transform.position.y+AngleSpeed * Time.deltaTime, transform.position.z);
    				} else {
    					transform.position = new Vector3(transform.position.x, transform.position.y-AngleSpeed * Time.deltaTime, transform.position.z);
    				}
    			}
    			yield return null;
    		}
    	}
    	
    	// The object rests at the far end for Wait seconds before jumping home.
    	yield return new WaitForSeconds (Wait);
    	transform.position = new Vector3(PosA, transform.position.y, transform.position.z);
    	transform.position = new Vector3(transform.position.x, YPos, transform.position.z);
    	Moveable();
    }
}

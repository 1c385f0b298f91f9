/*
 * Labels a floor and dims the label slightly when the ball first touches it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FloorText : MonoBehaviour {

	private bool Signal;
	private bool BigScore;
	
	public virtual void OnTriggerEnter2D ( Collider2D other ) {
		if (other.CompareTag("Ball") && Signal == false) {
			// Disabling the collider makes this fire only once.
			GetComponent<Collider2D>().enabled = false;
			Color myColor = GetComponent<TextMesh>().color;
        	myColor.a = 0.95f;
			GetComponent<TextMesh>().color = myColor;
		}
	}
	
	public virtual void GetText(int t) {
		GetComponent<TextMesh>().text = "Floor "+t;
		// Every hundredth floor, such as 200, turns yellow, and floor 0 is excluded.
		if (t%100 == 0 && t!=0) {
			GetComponent<TextMesh>().color = new Color(1,1,0,0.35f);
			BigScore = true;
		}
	}
}

/*
 * Removes the object once the main camera rises more than Dist units above it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ObjectDestroyer : MonoBehaviour {

	public int Dist = 35;
	private Transform _Camera;
	
	public virtual void Start()
	{
		_Camera = GameObject.FindWithTag("MainCamera").transform;
	}
	
	public virtual void Check()
	{
		if (_Camera.position.y - transform.position.y > Dist) {
			Destroy(gameObject);
		}
	}
	
	public virtual void Main()
	{
		// Runs Check every two seconds, starting after two.
		InvokeRepeating("Check",2f,2f);
	}
}

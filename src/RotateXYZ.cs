/*
 * Spins the object 0.5*speed degrees per frame about every axis.
 */
using UnityEngine;

public class RotateXYZ : MonoBehaviour {

	public float speed;
	void Update () {
		gameObject.transform.Rotate (0.5f*speed, 0.5f*speed, 0.5f*speed);
	}
}

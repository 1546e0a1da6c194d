/*
 * Orbits the object around targetTransform's position, about the world Y axis, at speed degrees
 * per second, stepping in FixedUpdate.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
	Quaternion axis;
	[Header("Pivot")]
	public Transform targetTransform;
	[Header("Rotation")]
	public float speed = 5.0f;

	void FixedUpdate()
	{
        axis = Quaternion.Euler(0.0f, speed * Time.deltaTime, 0.0f);
        transform.position = RotatePointAroundPivot(transform.position, targetTransform.position, axis);
    }

	public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion angle)
	{
	    // Rotates the offset from pivot and adds pivot back; for example, point (1,0,0) about
	    // pivot (0,0,0) by 90 degrees on Y gives (0,0,-1).
	    return angle * (point - pivot) + pivot;
	}
}

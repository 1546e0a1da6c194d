/*
 * Each frame it spins the object about world up at 30 degrees per second while tilting it back and
 * forth by up to 80 degrees.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

   void Update()
    {
        transform.localRotation = Quaternion.AngleAxis(Time.time * 30, Vector3.up) * Quaternion.AngleAxis(Mathf.Sin(Time.time * 0.37f) * 80, Vector3.right);
    }

}

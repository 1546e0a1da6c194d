/*
 * Bobs the object's local height between 6 and 11 at a rate set by speed, keeping x and z.
 */
using UnityEngine;

public class SpheresLocUpDown : MonoBehaviour
{
    private float t;
    public float speed;
private float  length = 6;

 private void LateUpdate()
 {
     t = Time.time*speed;
     transform.localPosition = new Vector3(transform.localPosition.x, Mathf.PingPong(t,length -1)+6, transform.localPosition.z);
 }

}

/*
 * Pulses the object's x and y scale from 1 to 1.5 and back once per second, with z set to 0.
 */
using UnityEngine;

public class HeartBeatScript : MonoBehaviour
{
    float t;
    float length = 1.5f;

    void LateUpdate()
    {
        t = Time.time;
        transform.localScale = new Vector3(Mathf.PingPong(t, length - 1) + 1, Mathf.PingPong(t, length - 1) + 1, 0);
    }
}

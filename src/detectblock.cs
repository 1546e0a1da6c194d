/*
 * Logs a debug message whenever a collider tagged danger enters this object's trigger.
 */
using UnityEngine;

public class detectblock : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.transform.gameObject.tag=="danger")
        {
            Debug.Log("lalala");
        }
    }
}

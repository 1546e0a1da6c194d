/*
 * Moves the object every interval seconds, after a one-second delay, to a random point within
 * radius of where it started.
 */
using UnityEngine;

public class RandomSphericalPosition : MonoBehaviour {

	Vector3 startPosition;
    public float interval = 1.0f;
    public float radius = 2.0f;

    void Start()
    {
        startPosition = transform.position;
        // InvokeRepeating finds setPosition by name, so renaming that method stops the calls;
        // interval is read only here.
        InvokeRepeating ("setPosition", 1, interval);
    }

    private void setPosition()
    {
        Debug.Log ("+");
        transform.position = startPosition + Random.insideUnitSphere * radius;
    }
}

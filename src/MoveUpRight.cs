/*
 * Moves the object in each LateUpdate in one of three modes set by ar and aa: vertical bobbing, a
 * horizontal sweep or a diagonal sweep. Start picks a random bob height and a random sweep
 * direction.
 */
using UnityEngine;

public class MoveUpRight : MonoBehaviour {
    public float t;
    public float speed;
    float length;
    public bool ar = true;
    public bool aa;
    public bool Boolean;

    void Start ()
    {
        // With float arguments Random.Range includes both ends, so the bob height, length - 1,
        // falls between 2 and 5.
        length = Random.Range(3f, 6f);
        Boolean = Random.value > 0.5f;
    }

    void LateUpdate ()
    {                           
        if (ar && !aa)
        {
            // Vertical mode: y ping-pongs between 0 and length - 1, and t is overwritten here with
            // Time.time * speed.
            t = Time.time * speed;
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.PingPong(t, length-1), transform.localPosition.z);
        }

        else
        if (!ar && !aa)
        {
            // Horizontal mode uses the serialized t, because ar is false. PingPong(Time.time, t)
            // runs from 0 to t and Lerp clamps, so with t = 0.5 x travels from -3 to 0 and back.
            if (Boolean)
            transform.localPosition = new Vector3(Mathf.Lerp (-3, 3, Mathf.PingPong (Time.time, t) ), transform.localPosition.y, transform.localPosition.z);
            else
            transform.localPosition = new Vector3(Mathf.Lerp (3, -3, Mathf.PingPong (Time.time, t) ), transform.localPosition.y, transform.localPosition.z);
        }

        // Diagonal mode runs whenever aa is set, whatever ar is, and moves y from 0 to 6 in step
        // with x.
        if (aa)
        {
            if (Boolean)
            transform.localPosition = new Vector3(Mathf.Lerp (-3, 3, Mathf.PingPong (Time.time, t) ), Mathf.Lerp (0, 6, Mathf.PingPong (Time.time, t) ), transform.localPosition.z);
            else
            transform.localPosition = new Vector3(Mathf.Lerp (3, -3, Mathf.PingPong (Time.time, t) ), Mathf.Lerp (0, 6, Mathf.PingPong (Time.time, t) ), transform.localPosition.z);
        }
        
    }
}

/*
 * Spins the first child, not this object, about its own Y axis at speedrot full turns per second;
 * a child must exist.
 */
using UnityEngine;

public class RotateSelfAxisY : MonoBehaviour
{
    public float speedrot;

    private void LateUpdate()
    {
        transform.GetChild(0).gameObject.transform.Rotate(new Vector3(0, 360 * Time.deltaTime * speedrot, 0), Space.Self);
    }
}

/*
 * Activates each direct child whenever enabled, edit mode included, and at Start adds an
 * EventSystem with a StandaloneInputModule if the scene lacks one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    [ExecuteInEditMode]
    public class MobileControlRig : MonoBehaviour
    {

        private void OnEnable()
        {
            CheckEnableControlRig();
        }


        // Use this for initialization
        private void Start()
        {
            // Without an EventSystem, UI controls in the scene get no pointer or touch events.
            if (FindObjectOfType<EventSystem>() == null)
            {
                var esys = new GameObject("EventSystem");
                esys.AddComponent<EventSystem>();
                esys.AddComponent<StandaloneInputModule>();
            }
        }


        private void CheckEnableControlRig()
        {
			// Always passes true, so children are only ever activated here.
			EnableControlRig(true);
		}


        private void EnableControlRig(bool enabled)
        {
            foreach (Transform t in transform)
            {
                t.gameObject.SetActive(enabled);
            }
        }
    }
}

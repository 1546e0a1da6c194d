/*
 * Passes a scrollbar's value on to the named cross-platform input axis.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class InputAxisScrollbar : MonoBehaviour
    {
        public string axis;

        private void Update()
        {
        }

        public void HandleInput(float value)
        {
            // Maps 0..1 onto -1..1, so 0.5 gives 0 and 1 gives 1.
            CrossPlatformInputManager.SetAxis(axis, value*2 - 1);
        }
    }
}

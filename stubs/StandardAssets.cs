// Stand-ins for two parts of Unity's standard assets: the FastMobileBloom image effect (a camera
// component that can be switched off; nothing is drawn) and CrossPlatformInputManager's virtual axes.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class FastMobileBloom : MonoBehaviour { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
    }
}

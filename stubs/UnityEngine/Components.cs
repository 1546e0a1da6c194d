// Stand-in for the Unity engine's built-in components and assets (UnityEngine, UnityEngine.UI,
// UnityEngine.EventSystems). Nothing is drawn or heard: each keeps the state its callers set, so
// the host can show it. There is no UI layout, so nothing is ever under the pointer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Keeps the parameters; the animation clips and their events are the host's to call.</summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
        internal override void Copied() => parameters = new Dictionary<string, object>(parameters);
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never goes back to false here, while in Unity it does once the animation has
        /// ended.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        internal List<AudioClip> oneShots = new List<AudioClip>();

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, whereas Unity clears it once the clip
        /// finishes.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
        /// <summary>
        /// volumeScale is ignored here, whereas Unity scales the one-shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
        internal override void Copied() => oneShots = new List<AudioClip>();
    }

    public class ParticleSystem : Component
    {
        internal float startSize = 1;

        public bool isPlaying { get; private set; }
        public float time { get; private set; }
        public MainModule main => new MainModule(this);
        public void Play() => isPlaying = true;

        /// <summary>
        /// withChildren is ignored and no child system is advanced, unlike Unity.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
            isPlaying = false;
        }

        /// <summary>Writes through to its system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float startSize { get => system.startSize; set => system.startSize = value; }
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Camera space looks down -Z, so the forward axis is flipped.</summary>
        public Matrix4x4 cameraToWorldMatrix => Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1, 1, -1));
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Material(string name) { this.name = name; }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();
        public static void SetGlobalMatrix(string name, Matrix4x4 value) => matrices[name] = value;
        public static Matrix4x4 GetGlobalMatrix(string name) => matrices.TryGetValue(name, out var m) ? m : default;
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
    }

    public class Collider : Component { }

    public class CanvasGroup : Behaviour
    {
        float value = 1;
        public float alpha { get => value; set => this.value = Mathf.Clamp01(value); }
    }

    public class Sprite : Object
    {
        internal Sprite(string name) { this.name = name; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();
        public bool IsPointerOverGameObject() => false;
        /// <summary>
        /// The list is left untouched here, while Unity clears raycastResults before filling it.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
    }

    public class StandaloneInputModule : MonoBehaviour { }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult { }
}

// Stand-in for Unity's rendering, sound and animation components, written for this project:
// nothing is drawn or played, the components keep the state that the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; colors = new Dictionary<int, Color>(source.colors); }

        /// <summary>
        /// The colour is kept apart from color, so setting the ID of _Color leaves color unchanged;
        /// in Unity, color is the _Color property and both change together.
        /// </summary>
        public void SetColor(int nameID, Color value) => colors[nameID] = value;

        public void SetTexture(string name, Texture value)
        {
            // Any other name is ignored in this stub, whereas Unity sets the texture of whatever
            // property is named.
            if (name == "_MainTex") mainTexture = value;
        }
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
        internal override void OnCopied() => material = new Material(material);
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Gradient { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public Gradient startColor { get; private set; }
        public MainModule main => new MainModule(this);

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Gradient startColor { get => system.startColor; set => system.startColor = value; }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool mute { get; set; }
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, Action> clips = new Dictionary<string, Action>();
        public string state { get; private set; }

        // Host: what the scene's clip for that state does when it plays: its events and its pose.
        public void AddClip(string stateName, Action clip) => clips[stateName] = clip;

        public void Play(string stateName)
        {
            state = stateName;
            // The clip runs at once, inside Play; in Unity the new state only starts on the
            // animator's next update.
            if (clips.TryGetValue(stateName, out var clip)) clip();
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
    }

    // A perspective camera with a 60° vertical field of view over the 1080 × 1920 screen.
    public class Camera : Behaviour
    {
        static float Tan => (float)Math.Tan(Math.PI / 6);
        static float Aspect => Screen.width / (float)Screen.height;

        public static Camera main => System.Linq.Enumerable.FirstOrDefault(Object.FindObjectsOfType<Camera>(), c => c.CompareTag("MainCamera"));

        public Ray ScreenPointToRay(Vector3 pos)
        {
            var local = new Vector3((2 * pos.x / Screen.width - 1) * Tan * Aspect, (2 * pos.y / Screen.height - 1) * Tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        // Host: where a point of the world stands on the screen, to touch it.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / (local.z * Tan * Aspect) + 1) / 2 * Screen.width, (local.y / (local.z * Tan) + 1) / 2 * Screen.height, local.z);
        }
    }
}

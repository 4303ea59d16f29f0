// Stand-in for Unity: renderers, materials, textures, lights, cameras, audio, animation, particles,
// text meshes and rigidbodies. They keep their state; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture mainTexture;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            foreach (var c in source.colors) colors[c.Key] = c.Value;
            foreach (var f in source.floats) floats[f.Key] = f.Value;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out float f) ? f : 0;
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        public bool enabled = true;

        public Material material { get => mats[0]; set => mats = new[] { value }; }
        /// <summary>
        /// Only the array is copied here, so the returned Material objects are the renderer's own,
        /// unlike Unity, whose materials getter gives the renderer new instances of its materials.
        /// </summary>
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }

        internal override void CopyTo(Component copy, Func<object, object> remap)
        {
            var r = (Renderer)copy;
            r.enabled = enabled;
            r.mats = Array.ConvertAll(mats, m => new Material(m));
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width; this.height = height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y) =>
            pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

        /// <summary>There is no GPU copy to upload to; GetPixel reads the pixels themselves.</summary>
        public void Apply() { }
    }

    public class GUISkin : Object { }

    public class Light : Behaviour
    {
        public float intensity = 1;
        internal override void CopyTo(Component copy, Func<object, object> remap)
        {
            base.CopyTo(copy, remap);
            ((Light)copy).intensity = intensity;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>Normalized viewport rectangle; pixelRect follows the screen size.</summary>
        public Rect rect = new Rect(0, 0, 1, 1);

        public Rect pixelRect
        {
            get => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
            set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
        }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        /// <summary>Perspective projection through the pixel rectangle, from the camera's position.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect r = pixelRect;
            float nx = (position.x - r.x) / r.width * 2 - 1, ny = (position.y - r.y) / r.height * 2 - 1;
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 dir = new Vector3(nx * tan * r.width / r.height, ny * tan, 1);
            // The ray starts at the camera's position, unlike Unity's, which starts on the
            // camera's near clip plane.
            return new Ray(transform.position, transform.rotation * dir);
        }

        internal override void CopyTo(Component copy, Func<object, object> remap)
        {
            base.CopyTo(copy, remap);
            var c = (Camera)copy; c.fieldOfView = fieldOfView; c.rect = rect;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets isPlaying, which stays true until Stop, unlike Unity, where it turns
        /// false when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        internal override void CopyTo(Component copy, Func<object, object> remap)
        {
            base.CopyTo(copy, remap);
            var a = (AudioSource)copy; a.clip = (AudioClip)remap(clip); a.loop = loop;
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationState
    {
        public string name;
        public float time;
        public float speed = 1;
        public float length = 1;
        public WrapMode wrapMode;
        public bool enabled;
        public float normalizedTime { get => time / length; set => time = value * length; }
    }

    /// <summary>Named states are made on first use; each plays for one second of game time (its
    /// clip has no curves), backwards when its speed is negative.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public bool isPlaying { get { foreach (var s in states.Values) if (s.enabled) return true; return false; } }
        public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && s.enabled;

        /// <summary>
        /// Any name plays and Play returns true, unlike Unity, which returns false when the name
        /// has no clip to play.
        /// </summary>
        public bool Play(string name)
        {
            foreach (var s in states.Values) s.enabled = false;
            this[name].enabled = true;
            return true;
        }
        /// <summary>
        /// The switch is instant with no blend, unlike Unity's CrossFade, which fades over 0.3
        /// seconds by default.
        /// </summary>
        public void CrossFade(string name) => Play(name);
        public void Stop() { foreach (var s in states.Values) s.enabled = false; }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in states.Values)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (s.wrapMode == WrapMode.Loop) { s.time = ((s.time % s.length) + s.length) % s.length; continue; }
                if (s.speed >= 0 && s.time >= s.length || s.speed < 0 && s.time <= 0) { s.enabled = false; s.time = 0; }
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        internal override void CopyTo(Component copy, Func<object, object> remap) => ((ParticleSystem)copy).enableEmission = enableEmission;
    }

    public class ParticleEmitter : Behaviour { }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        internal override void CopyTo(Component copy, Func<object, object> remap) => ((TextMesh)copy).text = text;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
        internal override void CopyTo(Component copy, Func<object, object> remap) => ((Rigidbody)copy).freezeRotation = freezeRotation;
    }
}

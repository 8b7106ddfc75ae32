// Engine stand-in: Unity's built-in components and assets (Camera, Animator, AudioSource, ParticleSystem,
// renderers, colliders, Sprite, Material...) and Screen, SystemInfo, Physics. They keep their state and
// draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first camera on an active object.</summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        /// <summary>A viewport point (0..1, 0..1, distance) in the world, for a camera looking along +z.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            float halfHeight = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            Vector3 origin = transform.position;
            return new Vector3(origin.x + (position.x * 2f - 1f) * halfHeight * aspect,
                origin.y + (position.y * 2f - 1f) * halfHeight, origin.z + position.z);
        }
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class AudioSource : Behaviour
    {
        float volumeValue = 1f;
        bool playing;

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        /// <summary>A source plays until it is stopped, or its object or itself is disabled.</summary>
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = true;
        }

        public void Stop() { playing = false; }
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public bool enableEmission { get; set; } = true;

        public void Play() { playing = true; }

        public void Play(bool withChildren)
        {
            if (!withChildren) { Play(); return; }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) ps.playing = true;
        }

        public void Stop() { playing = false; }

        /// <summary>A system is alive while it plays; with children, while it or a child system plays.</summary>
        public bool IsAlive(bool withChildren)
        {
            // IsAlive here is true only while a system is marked playing, whereas in Unity a
            // stopped system stays alive until its remaining particles die.
            if (!withChildren) return playing;
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
                if (ps.playing) return true;
            return playing;
        }
    }

    public class Renderer : Component
    {
        Material materialValue;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public Material material
        {
            get { return materialValue ?? (materialValue = new Material { name = name + " (Instance)" }); }
            set { materialValue = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    /// <summary>A blank sprite is 100 pixels square at 100 pixels per unit.</summary>
    public class Sprite : Object
    {
        public Sprite() { }

        public Bounds bounds { get; internal set; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
        public float pixelsPerUnit { get; internal set; } = 100f;
    }

    public class Mesh : Object { }

    public class ScriptableObject : Object { }

    public class Font : Object
    {
        public Material material { get; set; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }

    public struct Resolution
    {
        public int width, height, refreshRate;

        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    /// <summary>A landscape phone screen of 1280 x 720.</summary>
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
    }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
        /// <summary>
        /// deviceModel is fixed to "PC" in this stub, while Unity reports the model of the running
        /// device.
        /// </summary>
        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }
}

// Stand-in for Unity's engine (UnityEngine): cameras, lights, renderers, canvases, animators, audio
// and particles. Nothing is drawn or heard: each records the state the game gives it.
// Written from the game's calls; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component, IClonable
    {
        public bool enabled = true;
        public Material material = new Material();
        void IClonable.AfterClone() { material = new Material { color = material.color }; }
    }
    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        // A plain perspective projection onto Screen.width x Screen.height; z is the distance in front.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            float f = Screen.height / 2f / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            if (v.z <= 0) return new Vector3(-1, -1, v.z);
            return new Vector3(Screen.width / 2f + v.x / v.z * f, Screen.height / 2f + v.y / v.z * f, v.z);
        }
    }

    public class Light : Behaviour { }

    public class Canvas : Behaviour { }
    public class AudioListener : Behaviour { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>The state last played, as the game named it.</summary>
        public string playing;
        public float speed = 1;
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public void SetBool(string n, bool v) { parameters[n] = v; }
        public float GetFloat(string n) => parameters.TryGetValue(n, out object v) && v is float f ? f : 0;
        public bool GetBool(string n) => parameters.TryGetValue(n, out object v) && v is bool b && b;
        public void Play(string state) { playing = state; }
        public void Play(string state, int layer) { playing = state; }
        public void Play(string state, int layer, float time) { playing = state; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>How many times it was played: there is no sound.</summary>
        public int timesPlayed;
        public void Play() { timesPlayed++; }
    }

    public class ParticleSystem : Component
    {
        bool emitting = true;
        public EmissionModule emission => new EmissionModule(this);

        // A handle on the system: setting enabled reaches the system itself.
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem s) { system = s; }
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }
    }
}

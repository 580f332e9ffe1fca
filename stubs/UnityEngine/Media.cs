// Stand-in for the Unity engine's drawing, animation and sound types. Nothing is drawn or played:
// each is a plain holder of what the project sets, and the animator keeps its parameters.
// Not Unity's code: a plain replacement written from the calls this project makes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main => Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is not null && c.enabled);
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class GUISkin : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<string> Triggers = new List<string>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        /// <summary>
        /// Triggers are only recorded in this list; they are not stored as parameters, and they are
        /// not reset the way Unity resets them when a transition uses them.
        /// </summary>
        public void SetTrigger(string name) => Triggers.Add(name);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        public readonly List<AudioClip> Played = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true until Stop is called; in Unity it turns false when a non-looping
        /// clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Played.Add(clip); }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => Played.Add(c);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [System.Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        /// <summary>Linear between keys, held flat before the first and after the last.</summary>
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Unity interpolates with each key's tangents, not linearly.
                    return Mathf.Lerp(a.value, b.value, (t - a.time) / (b.time - a.time));
                }
            return keys[keys.Length - 1].value;
        }
    }
}

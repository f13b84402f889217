// Stand-in for the Unity engine (not the engine, not a renderer, no audio output): the components that
// hold what would be drawn, animated or played, so that a host or a test can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    /// <summary>Keeps the state machine's bool parameters; no clip is played.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1f;
        public bool applyRootMotion = true;

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class AnimationState
    {
        /// <summary>Clips are not loaded, so each lasts one second.</summary>
        public float length { get; internal set; } = 1f;
    }

    /// <summary>Plays clips by name: a clip counts as playing for its length of game time.</summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal string clip;
        internal List<string> played = new List<string>();
        float endsAt = float.NegativeInfinity;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public bool Play(string animation)
        {
            clip = animation;
            played.Add(animation);
            endsAt = Time.now + this[animation].length;
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { clip = null; endsAt = float.NegativeInfinity; }
        public bool isPlaying { get { return Time.now < endsAt; } }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    /// <summary>Records the clips it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true, loop;
        public float volume = 1f;
        public AudioRolloffMode rolloffMode;
        internal List<AudioClip> played = new List<AudioClip>();
        internal bool playing;

        public void Play() { played.Add(clip); playing = true; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }

        /// <summary>Plays the clip on a new object at the position, removed once the clip has ended.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            go.AddComponent<AudioSource>().PlayOneShot(clip);
            Destroy(go, clip ? clip.length : 0f);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

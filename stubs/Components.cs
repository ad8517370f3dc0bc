// Stand-in for the engine's built-in components: rendering, particles, sound, animation, text,
// cameras and logging. Nothing is drawn or heard; the console stands in for screen and speakers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>The stand-in has every shader: it answers one of the name asked for.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; this.name = shader ? shader.name : ""; }

        public Material(Material source) : this(source.shader)
        {
            this.name = source.name + " (Instance)";
            foreach (var c in source.colors) this.colors[c.Key] = c.Value;
            foreach (var f in source.floats) this.floats[f.Key] = f.Value;
        }

        public void SetColor(string propertyName, Color color) { this.colors[propertyName] = color; }
        public void SetFloat(string propertyName, float value) { this.floats[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; this.colors.TryGetValue(propertyName, out c); return c; }
        public float GetFloat(string propertyName) { float f; this.floats.TryGetValue(propertyName, out f); return f; }
    }

    public class Renderer : Component
    {
        Material shared;
        Material instance;
        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return this.shared; }
            set { this.shared = value; this.instance = null; }
        }

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (this.instance == null) this.shared = this.instance = this.shared == null ? new Material((Shader)null) : new Material(this.shared);
                return this.instance;
            }
            set { this.sharedMaterial = value; }
        }
    }

    public class ParticleSystem : Component
    {
        double playedAt = double.NegativeInfinity;
        bool playing;
        public float duration = 1f;
        public bool loop;
        public bool enableEmission = true;
        public float emissionRate = 10f;
        public float playbackSpeed = 1f;

        public void Play() { this.playing = true; this.playedAt = Time.now; }
        public void Stop() { this.playing = false; }

        /// <summary>True from Play until Stop, or until duration has passed for a system that does not loop.</summary>
        public bool isPlaying { get { return this.playing && (this.loop || Time.now - this.playedAt < this.duration / this.playbackSpeed); } }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        double endsAt = double.NegativeInfinity;
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public float pan;
        public float panLevel = 1f;
        public int priority = 128;
        public bool bypassEffects;

        /// <summary>True while a clip started here has not run out (sound plays in unscaled time).</summary>
        public bool isPlaying { get { return Engine.realTime < this.endsAt; } }

        public void Play()
        {
            if (this.clip == null) return;
            this.endsAt = this.loop ? double.PositiveInfinity : Engine.realTime + this.clip.length / Math.Abs(this.pitch);
            Engine.Print("sound " + this.clip.name + " on " + this.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            this.endsAt = Math.Max(this.endsAt, Engine.realTime + clip.length / Math.Abs(this.pitch));
            Engine.Print("sound " + clip.name + " on " + this.name);
        }

        public void Stop() { this.endsAt = double.NegativeInfinity; }
    }

    public class AnimationState
    {
        internal readonly List<(float time, string function)> events = new List<(float, string)>();
        internal bool playing;
        public float speed = 1f;
        public float time;
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>Gives the object a clip of this name and length.</summary>
        public void AddClip(string clipName, float length) { this.states[clipName] = new AnimationState { length = length }; }

        /// <summary>An animation event: the clip sends the function when its time passes this time going forward.</summary>
        public void AddEvent(string clipName, float time, string functionName) { this.states[clipName].events.Add((time, functionName)); }

        public AnimationState this[string clipName]
        {
            get { AnimationState s; this.states.TryGetValue(clipName, out s); return s; }
        }

        /// <summary>Plays the clip on from the time its state holds.</summary>
        public bool Play(string clipName)
        {
            AnimationState s = this[clipName];
            if (s != null) s.playing = true;
            return s != null;
        }

        public void Stop(string clipName)
        {
            AnimationState s = this[clipName];
            if (s != null) { s.playing = false; s.time = 0; }
        }

        public bool IsPlaying(string clipName) { AnimationState s = this[clipName]; return s != null && s.playing; }

        /// <summary>
        /// Moves each playing clip on by deltaTime at its speed and sends the events it passes going
        /// forward to the object's scripts. A clip stops at its end, or at 0 running backwards, and
        /// goes back to 0.
        /// </summary>
        internal void Step()
        {
            foreach (AnimationState s in this.states.Values)
            {
                if (!s.playing) continue;
                float was = s.time;
                s.time += Time.deltaTime * s.speed;
                foreach (var e in s.events)
                    if (was < e.time && e.time <= s.time) this.gameObject.SendMessage(e.function);
                if (s.speed > 0 ? s.time >= s.length : s.speed < 0 && s.time <= 0)
                {
                    s.playing = false;
                    s.time = 0;
                }
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public TransparencySortMode transparencySortMode;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Engine.objects)
                {
                    Camera c = o.GetComponent<Camera>();
                    if (c && c.enabled && o.tag == "MainCamera" && !o.destroyed) return c;
                }
                return null;
            }
        }

        /// <summary>A plain orthographic view: one unit a pixel, z the depth along the camera's forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return Quaternion.Inverse(this.transform.rotation) * (position - this.transform.position);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return this.transform.position + this.transform.rotation * position;
        }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { Engine.labels.Add(text); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

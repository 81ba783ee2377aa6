// Stand-in for the Unity engine, not the engine: the parts src/ calls on cameras, sprites, particles,
// animators, sound and UI. Nothing is drawn or heard: the parts hold their state for the scripts and
// the host, and the audio source stands in for the speakers by printing what it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Orthographic, on a 1920x1080 screen, showing the 19 units of the arena across.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 19f * 9 / 16 / 2;
        const float Width = 1920, Height = 1080;
        float PixelsPerUnit => Height / (2 * orthographicSize);

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (screen.x - Width / 2) / PixelsPerUnit, p.y + (screen.y - Height / 2) / PixelsPerUnit, p.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = transform.position;
            return new Vector3((world.x - p.x) * PixelsPerUnit + Width / 2, (world.y - p.y) * PixelsPerUnit + Height / 2, world.z - p.z);
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float startLifetime = 1;
        public bool enableEmission = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Holds the state it was told to play and its set triggers; no clip runs.</summary>
    public class Animator : Behaviour
    {
        public string state = "";
        public HashSet<string> triggers = new HashSet<string>();
        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void SetTrigger(string trigger) => triggers.Add(trigger);
        public void ResetTrigger(string trigger) => triggers.Remove(trigger);

        internal override Component Copy()
        {
            Animator a = (Animator)base.Copy();
            a.triggers = new HashSet<string>(triggers);
            return a;
        }
    }

    public class AudioClip : Object { }

    /// <summary>Prints one line for each Play, Stop and PlayOneShot: time, object, clip, volume.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Print("Play", clip, volume); }
        public void Stop() { isPlaying = false; Print("Stop", clip, volume); }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) => Print("PlayOneShot", oneShot, volumeScale);

        void Print(string what, AudioClip played, float level) =>
            Console.WriteLine($"{Time.time:F2} {name} {what} {played?.name} {level:F2}");
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Audio
{
    // SeDirector names this namespace; none of its members are called.
    internal static class AudioNamespace { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

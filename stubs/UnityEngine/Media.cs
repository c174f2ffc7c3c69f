// Stand-in for the Unity engine, which cannot be had here: art and sound are blank named placeholders, colliders only switch clicks on and off.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// In Unity, length is a read-only property and clips come from assets or AudioClip.Create;
        /// here it is a writable field that whoever builds the clip sets.
        /// </summary>
        public float length;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        double playingUntil;

        public bool isPlaying => SceneManager.time < playingUntil;

        /// <summary>
        /// Play only prints the source and clip names and marks the source as playing for
        /// clip.length of SceneManager.time, where Unity actually plays the sound.
        /// </summary>
        public void Play()
        {
            Console.WriteLine(gameObject.name + " plays " + clip.name);
            playingUntil = SceneManager.time + clip.length;
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class InputField : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            event Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}

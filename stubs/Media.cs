// Stand-in for the Unity engine's UI, sprites and audio (not Unity itself): nothing is drawn or
// heard; an AudioSource prints what would be heard, and nothing at volume 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public void Play()
        {
            if (volume > 0 && clip != null) Console.WriteLine("music: " + clip.name);
        }

        public void Stop() { }

        public void PlayOneShot(AudioClip sound)
        {
            if (volume > 0 && sound != null) Console.WriteLine("sound: " + sound.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(call => call());
        }
    }
}

// Stand-in for Unity's rendering, audio and animation parts (Sprite, Texture2D, SpriteRenderer, TrailRenderer, TextMesh, ParticleSystem, AudioSource, AudioClip, Animation, Canvas): they only hold values and record plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        internal Rect m_Rect;
        internal Texture2D m_Texture;

        Sprite()
        {
        }

        public Rect rect
        {
            get { return m_Rect; }
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;

        public void Clear()
        {
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
        public int fontSize;
        public Color color = Color.white;
    }

    /// <summary>
    /// Play counts in PlayCount and makes isPlaying true until Stop.
    /// </summary>
    public class ParticleSystem : Component
    {
        public int PlayCount;
        bool m_Playing;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public void Play(bool withChildren = true)
        {
            PlayCount++;
            m_Playing = true;
        }

        public void Stop(bool withChildren = true)
        {
            m_Playing = false;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { m_Name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    /// <summary>
    /// PlayOneShot is counted in OneShotCount (and the clips kept in OneShots).
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public int OneShotCount;
        [NonSerialized]
        public List<AudioClip> OneShots = new List<AudioClip>();
        bool m_Playing;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public void Play()
        {
            m_Playing = true;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            OneShotCount++;
            OneShots.Add(clip);
        }
    }

    /// <summary>
    /// Play counts in PlayCount and makes isPlaying true until Stop.
    /// </summary>
    public class Animation : Behaviour
    {
        public int PlayCount;
        bool m_Playing;

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        public bool Play()
        {
            PlayCount++;
            m_Playing = true;
            return true;
        }

        public bool Play(string animation)
        {
            return Play();
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;

        internal override bool NeedsRectTransform
        {
            get { return true; }
        }
    }
}

// Stand-in for Unity's rendering, audio and animation parts (Sprite, SpriteRenderer, TrailRenderer, TextMesh, ParticleSystem, AudioSource, AudioClip, Animation, Canvas): they only hold values and count plays.
namespace UnityEngine
{
    /// <summary>
    /// No art is loaded here, so nothing makes sprites: every sprite reference stays null.
    /// </summary>
    public class Sprite : Object
    {
        Sprite()
        {
        }

        public Rect rect => new Rect();
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
    }

    /// <summary>
    /// Play counts in PlayCount.
    /// </summary>
    public class ParticleSystem : Component
    {
        public int PlayCount;

        public void Play()
        {
            PlayCount++;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// PlayOneShot counts in OneShotCount.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public int OneShotCount;

        public void PlayOneShot(AudioClip clip)
        {
            OneShotCount++;
        }
    }

    public class Animation : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        internal override bool NeedsRectTransform => true;
    }
}

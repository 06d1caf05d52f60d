// Stand-in for Unity's media and UI components (UnityEngine, UnityEngine.UI,
// UnityEngine.EventSystems): no drawing or sound, only what a run can read back.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        string last;
        public void Play(string clip) => last = clip;
        /// <summary>
        /// IsPlaying holds for the last clip given to Play, with no length or end, unlike Unity,
        /// where it turns false once the clip finishes.
        /// </summary>
        public bool IsPlaying(string clip) => last == clip;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed;
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class ParticleSystem : Component { }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public Color startColor, endColor;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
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

    public class Button : Behaviour { }

    public class ScrollRect : Behaviour
    {
        public Vector2 velocity;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

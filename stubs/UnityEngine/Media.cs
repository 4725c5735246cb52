// Stand-in for Unity's engine, not Unity itself: sound, art, lighting, particles and physics
// parts. There is no renderer or mixer: what a player would see or hear is printed once a change.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here; in Unity the length comes from the clip's audio data.
        /// </summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f, volume = 1f;
        bool muted;

        public bool mute { get => muted; set => Engine.Change(ref muted, value, (value ? "[muted] " : "[unmuted] ") + name); }

        /// <summary>
        /// Prints the source, its clip and whether it loops; Unity plays the clip audibly.
        /// </summary>
        public void Play() => Engine.Print("[audio] " + name + " plays " + (clip ? clip.name : "nothing") + (loop ? " in a loop" : ""));
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class Skybox : Behaviour
    {
        Material shown;

        public Material material { get => shown; set => Engine.Change(ref shown, value, "[skybox] " + name + ": " + value); }
    }

    public class Light : Behaviour
    {
    }

    public static class RenderSettings
    {
        static Color sky, equator, ground;

        public static Color ambientSkyColor { get => sky; set => Engine.Change(ref sky, value, "[ambient] sky " + value); }
        public static Color ambientEquatorColor { get => equator; set => Engine.Change(ref equator, value, "[ambient] equator " + value); }
        public static Color ambientGroundColor { get => ground; set => Engine.Change(ref ground, value, "[ambient] ground " + value); }
    }

    public class ParticleSystem : Component
    {
        /// <summary>How far the particles have run, in seconds.</summary>
        public float time;

        /// <summary>
        /// withChildren is ignored here, while Unity also simulates child particle systems when it
        /// is true.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) => time = restart ? t : time + t;
    }

    public class Rigidbody : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Animator : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown;

        public string text { get => shown; set => Engine.Change(ref shown, value, "[text] " + name + ": " + value); }
    }

    public class Image : Behaviour
    {
        Sprite shown;
        float fill = 1f;

        public Sprite sprite { get => shown; set => Engine.Change(ref shown, value, "[sprite] " + name + ": " + value); }

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }

        /// <summary>Sizing is the renderer's part; there is none here.</summary>
        public void SetNativeSize()
        {
        }
    }

    public class Button : Behaviour
    {
        bool canClick = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public bool interactable { get => canClick; set => Engine.Change(ref canClick, value, (value ? "[clickable] " : "[not clickable] ") + name); }

        public class ButtonClickedEvent
        {
            event Action calls;

            public void AddListener(Action call) => calls += call;

            internal void Invoke() => calls?.Invoke();
        }
    }
}

// Engine stand-in: Animation, ParticleSystem, audio, renderers and the assets they use.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        internal readonly List<AnimationEvent> m_events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) => m_events.Insert(m_events.FindLastIndex(e => e.time <= evt.time) + 1, evt);
    }

    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        [SerializeField]
        List<KeyValuePair<string, AnimationClip>> m_states = new List<KeyValuePair<string, AnimationClip>>();
        AnimationClip m_playing;
        float m_time;
        int m_nextEvent;

        public bool isPlaying => m_playing != null;

        public void AddClip(AnimationClip clip, string newName) => m_states.Add(new KeyValuePair<string, AnimationClip>(newName, clip));

        public bool Play() => Play(clip);

        public bool Play(string animation)
        {
            foreach (KeyValuePair<string, AnimationClip> s in m_states)
            {
                if (s.Key == animation)
                {
                    return Play(s.Value);
                }
            }
            return Play(clip != null && clip.name == animation ? clip : null);
        }

        bool Play(AnimationClip c)
        {
            if (c == null || !isActiveAndEnabled)
            {
                return false;
            }
            m_playing = c;
            m_time = 0f;
            m_nextEvent = 0;
            if (!Engine.s_animations.Contains(this))
            {
                Engine.s_animations.Add(this);
            }
            return true;
        }

        internal void Stop()
        {
            m_playing = null;
            Engine.s_animations.Remove(this);
        }

        // Events whose time has passed call their function on the object's behaviours.
        internal void Advance(float dt)
        {
            AnimationClip c = m_playing;
            if (c == null || !isActiveAndEnabled)
            {
                Stop();
                return;
            }
            m_time += dt;
            while (m_nextEvent < c.m_events.Count && c.m_events[m_nextEvent].time <= m_time + 1e-5f)
            {
                gameObject.SendMessage(c.m_events[m_nextEvent++].functionName);
                if (m_playing != c)
                {
                    return;
                }
            }
            if (m_time + 1e-5f >= c.length)
            {
                Stop();
            }
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets the flag: nothing is emitted and isPlaying never turns false again, whereas
        /// Unity's system stops playing once a non-looping run ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public sealed class AudioSource : Behaviour
    {
        public float pitch = 1f;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            // Plays no sound: it only prints the clip's name, and neither volumeScale nor pitch
            // has any effect.
            if (clip != null && AudioListener.volume > 0f && isActiveAndEnabled)
            {
                Engine.Print("[sound] " + clip.name);
            }
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}

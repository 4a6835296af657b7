/*
 * Sources are made lazily: the first lookup of a name creates, if needed, a holder kept across
 * scene loads, adds an AudioSource to it and loads the clip from Resources, and later lookups
 * reuse that source from a static dictionary. Levels are stored in PlayerPrefs clamped to 0..1,
 * and each setter pushes the new levels to every live source, choosing the music or sound level by
 * that source's current loop flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dordevel
{
    /// <summary>
    /// Plays sounds from Resources/Sounds by name, one AudioSource per name on an object kept across
    /// scenes. Looping sounds are music and take the music level; the others take the sound level.
    /// </summary>
    public static class SoundManager
    {
        private const string SOUND_LEVEL_KEY = "sound_level";
        private const string MUSIC_LEVEL_KEY = "music_level";

        private static GameObject m_Holder;
        private static readonly Dictionary<string, AudioSource> m_Sources = new Dictionary<string, AudioSource>();

        public static void Play(string name, bool loop = false, bool restart = true)
        {
            AudioSource source = GetSource(name);
            // With restart false, a sound that is already playing is left as it is, loop flag and
            // volume included; otherwise Play starts it over from the beginning.
            if (source.isPlaying && !restart)
                return;
            source.loop = loop;
            source.volume = loop ? GetMusicLevel() : GetSoundLevel();
            source.Play();
        }

        public static void Stop(string name)
        {
            AudioSource source;
            // A source destroyed with its holder compares equal to null.
            if (m_Sources.TryGetValue(name, out source) && source != null)
                source.Stop();
        }

        public static float GetSoundLevel()
        {
            // An unset level reads as 1, full volume.
            return PlayerPrefs.GetFloat(SOUND_LEVEL_KEY, 1f);
        }

        public static void SetSoundLevel(float level)
        {
            PlayerPrefs.SetFloat(SOUND_LEVEL_KEY, Mathf.Clamp01(level));
            UpdateVolumes();
        }

        public static float GetMusicLevel()
        {
            return PlayerPrefs.GetFloat(MUSIC_LEVEL_KEY, 1f);
        }

        public static void SetMusicLevel(float level)
        {
            PlayerPrefs.SetFloat(MUSIC_LEVEL_KEY, Mathf.Clamp01(level));
            UpdateVolumes();
        }

        private static AudioSource GetSource(string name)
        {
            if (m_Holder == null)
            {
                m_Holder = new GameObject("SoundManager");
                Object.DontDestroyOnLoad(m_Holder);
                // Entries left from a destroyed holder point at destroyed sources, so they are
                // dropped rather than reused.
                m_Sources.Clear();
            }

            AudioSource source;
            if (!m_Sources.TryGetValue(name, out source))
            {
                source = m_Holder.AddComponent<AudioSource>();
                // A name with no clip still gets a cached source whose clip is null, and the load
                // is not tried again for that name.
                source.clip = Resources.Load<AudioClip>("Sounds/" + name);
                m_Sources[name] = source;
            }
            return source;
        }

        private static void UpdateVolumes()
        {
            foreach (AudioSource source in m_Sources.Values)
            {
                if (source != null)
                    source.volume = source.loop ? GetMusicLevel() : GetSoundLevel();
            }
        }
    }
}

// Replaces the maker's framework: sound player (stand-in written for this project).
using System.Collections.Generic;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Media
{
    public class MediaPlayerBase
    {
        protected GameObject _root;
        protected readonly Dictionary<string, AudioSource> NameSoundMap = new Dictionary<string, AudioSource>();
        private readonly string _soundsPath;

        public MediaPlayerBase(GameObject root, string soundsPath)
        {
            _root = root;
            _soundsPath = soundsPath;
        }

        /// <summary>One cached source per name, its clip from Resources/Sounds/soundsPath/name.</summary>
        public virtual AudioSource LoadSound(string soundFileName)
        {
            AudioSource source;
            if (!NameSoundMap.TryGetValue(soundFileName, out source))
            {
                source = _root.AddComponent<AudioSource>();
                source.clip = Resources.Load("Sounds/" + _soundsPath + "/" + soundFileName) as AudioClip;
                source.playOnAwake = false;
                NameSoundMap.Add(soundFileName, source);
            }
            return source;
        }

        public void PlaySound(string soundFileName, bool stopOthers = true)
        {
            var source = LoadSound(soundFileName);
            if (stopOthers)
            {
                foreach (var other in NameSoundMap.Values)
                {
                    if (other != source)
                        other.Stop();
                }
            }
            source.Play();
        }

        public void StopAllSounds()
        {
            foreach (var source in NameSoundMap.Values)
                source.Stop();
        }

#pragma warning disable 0465
        /// <summary>Stops and drops every loaded source, so the next load reads the current paths.</summary>
        public void Finalize()
        {
            foreach (var source in NameSoundMap.Values)
            {
                source.Stop();
                Object.Destroy(source);
            }
            NameSoundMap.Clear();
        }
#pragma warning restore 0465
    }
}

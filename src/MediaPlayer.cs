/*
 * Loads sound clips from Resources on demand and keeps one AudioSource per sound name on the root
 * object, in NameSoundMap. The constants name the sound files that pages pass in. Names containing
 * NumbersPrefix are read from the NumbersSoundPath folder, and all others from the folder given at
 * construction.
 */
using Assets.FenvilorLib.Unity3D.Media;
using UnityEngine;

namespace Assets.Scripts
{
    public class MediaPlayer : MediaPlayerBase
    {
        public const string CountFlowers = "countflowers";
        public const string MagicBell = "magic_bell";
        public const string AddApples = "addapples";
        public const string FindSolution = "findsolution";
        public const string BiteIntoApple = "bite_into_apple";
        public const string LightningBolt = "lightning_bolt";
        public const string Drip = "drip";
        public const string NumbersPrefix = "en_";
        public const string FindMatch = "findmatch";
        public const string FindLargest = "findlargest";
        public const string FindSmallest = "findsmallest";
        public const string Incorrect = "incorrect";
        public const string Correct = "correct";
        public string NumbersSoundPath = "Default";
        private string _soundPath;

        public MediaPlayer(GameObject root, string soundsPath)
            : base(root, soundsPath)
        {
            _soundPath = soundsPath;
        }

        /// <summary>
        /// A cached source is returned as is, so a later change to NumbersSoundPath affects only
        /// names not yet loaded, unless NameSoundMap is cleared. For example, en_7 with
        /// NumbersSoundPath Default loads Sounds/Default/en_7.
        /// </summary>
        public override AudioSource LoadSound(string soundFileName)
        {
            if (NameSoundMap.ContainsKey(soundFileName))
            {
                return NameSoundMap[soundFileName];
            }
            var source = _root.AddComponent<AudioSource>();
            var path = "Sounds/" + (soundFileName.Contains(NumbersPrefix) ? NumbersSoundPath : _soundPath) + "/" + soundFileName;
            // A missing resource gives a null clip, yet the source is still cached and returned.
            source.clip = Resources.Load(path) as AudioClip;
            NameSoundMap.Add(soundFileName, source);
            // A panLevel of 0 plays the sound as 2D, with no 3D positioning.
            source.panLevel = 0.0f;
            source.playOnAwake = false;
            return source;
        }

        /// <summary>
        /// An empty name returns false. Any other name is loaded and cached if needed, so asking
        /// about an unloaded sound adds an AudioSource.
        /// </summary>
        public bool IsSoundPlaying(string soundFileName)
        {
            if (soundFileName.Equals(string.Empty))
            {
                return false;
            }

            var source = LoadSound(soundFileName);
            return source.isPlaying;
        }
    }
}

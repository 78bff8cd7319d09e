using System;
using System.IO;
using System.Linq;
using Assets.FenvilorLib.Unity3D.Application;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the example's scene afresh, with no saved options and no sounds, and drives it as the program does.
    /// </summary>
    public abstract class SceneTest
    {
        protected GameObject Root;

        protected SceneTest()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            if (Directory.Exists("Resources"))
            {
                Directory.Delete("Resources", true);
            }
        }

        /// <summary>
        /// Builds the scene, lets the test set it up as the editor could, then wakes the root and runs a frame.
        /// </summary>
        protected void Launch(Action<GameObject> configure = null)
        {
            Root = Scene.Build();
            if (configure != null)
            {
                configure(Root);
            }
            Root.SetActive(true);
            Engine.Frame();
        }

        protected static void Do(params string[] lines)
        {
            foreach (var line in lines)
            {
                Program.Do(line);
            }
        }

        protected static T Get<T>(string path)
        {
            return Program.Find(path).GetComponent<T>();
        }

        protected static string Text(string path)
        {
            return Get<UILabel>(path).text;
        }

        /// <summary>
        /// How many lines of the example's screen print are the given path and what it shows.
        /// </summary>
        protected static int OnScreen(string line)
        {
            return Program.ScreenText().Split('\n').Count(shown => shown == "  " + line);
        }

        protected static string Page
        {
            get { return ApplicationBase.NavigationController.CurrentPage.name; }
        }

        protected static Assets.Scripts.Application App
        {
            get { return (Assets.Scripts.Application)ApplicationBase.Current; }
        }

        /// <summary>
        /// A silent PCM wave file of the given length under Resources/Sounds/folder, so that the sound plays for that long.
        /// </summary>
        protected static void Sound(string folder, string name, float seconds = 0.5f)
        {
            var directory = Path.Combine("Resources", "Sounds", folder);
            Directory.CreateDirectory(directory);
            var header = new byte[44];
            BitConverter.GetBytes(8000).CopyTo(header, 28);
            BitConverter.GetBytes((int)(8000 * seconds)).CopyTo(header, 40);
            File.WriteAllBytes(Path.Combine(directory, name + ".wav"), header);
        }
    }
}

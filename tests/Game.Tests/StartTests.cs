/*
 * Tests of the start screen and the numbers page. Options set on the Application component before
 * the root wakes choose the first page and which main menu buttons are shown. PaidHelper stands in
 * as the full-version helper, so the paid layout of the menu can be checked. The last test shows
 * how numbers step, wrap and are spoken on the numbers page.
 */
using System;
using System.IO;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.FullVersionHelper;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : SceneTest
    {
        /// <summary>
        /// Reports full version on every call, so the menu takes its paid layout.
        /// </summary>
        private class PaidHelper : FullVersionHelperBase
        {
            public override bool IsFullVersion
            {
                get { return true; }
            }
        }

        [Fact]
        public void StartShowsTheMainMenuAndSetsTheNumbersLanguage()
        {
            Launch();
            Assert.Equal("MainMenu", Page);
            Assert.Equal("Default", Assets.Scripts.Application.AppOptions.NumbersLanguage);
            Assert.Equal("Default", Assets.Scripts.Application.AppMediaPlayer.NumbersSoundPath);
            Do("MainMenu/Play", "back");
            Assert.Equal("Default", Get<UISprite>("MainMenu/Language").spriteName);
        }

        [Fact]
        public void LeapfrogBuildsStartOnTheGameMenu()
        {
            // With this build name the app opens on the game menu instead of the main menu.
            Launch(root => root.GetComponent<Assets.Scripts.Application>().BuildName = "leapfrogFree");
            Assert.Equal("GameMenu", Page);
        }

        [Fact]
        public void MainMenuShowsStoreAndPurchaseButtonsByTheAppFlags()
        {
            // Without external links MoreGames is hidden, BuyFullVersion stays, and Play is not
            // moved to (0, -48).
            Launch(root => root.GetComponent<Assets.Scripts.Application>().ShowExternalLinks = false);
            Assert.False(Program.Find("MainMenu/MoreGames").activeSelf);
            Assert.True(Program.Find("MainMenu/BuyFullVersion").activeSelf);
            Assert.NotEqual(new Vector3(0, -48), Program.Find("MainMenu/Play").transform.localPosition);

            Engine.Reset();
            Launch();
            // Console output is captured so the link that MoreGames opens can be checked. The
            // finally block restores the console even if Do throws.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Do("MainMenu/MoreGames");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("[open] market://", output.ToString());

            Engine.Reset();
            // The scene is built by hand so the paid helper can be set between SetActive and the
            // first frame; Launch would run the frame right after activation.
            Root = Scene.Build();
            Root.GetComponent<Assets.Scripts.Application>().ShowExternalLinks = false;
            Root.SetActive(true);
            ApplicationBase.FullVersionHelper = new PaidHelper();
            Engine.Frame();
            Assert.False(Program.Find("MainMenu/BuyFullVersion").activeSelf);
            // Paid and without external links, the buy button is hidden and Play moves to (0,
            // -48).
            Assert.Equal(new Vector3(0, -48), Program.Find("MainMenu/Play").transform.localPosition);
        }

        [Fact]
        public void NumbersStepAndWrapAfterTheFirstSecond()
        {
            foreach (var number in new[] { "en_1", "en_2", "en_10" })
            {
                // Short, 0.2-second sounds let a later number start soon after the last one.
                Sound("Default", number, 0.2f);
            }
            Launch();
            // A Right tap in the first second changes nothing and says nothing; after one second,
            // 1 is spoken.
            Do("MainMenu/Play", "GameMenu/Numbers", "Numbers/Right");
            Assert.Equal("1", Text("Numbers/Number"));
            Assert.False(Assets.Scripts.Application.AppMediaPlayer.IsSoundPlaying("en_1"));

            Do("1");
            Assert.True(Assets.Scripts.Application.AppMediaPlayer.IsSoundPlaying("en_1"));
            // A Left tap right after that still leaves 1.
            Do("Numbers/Left");
            Assert.Equal("1", Text("Numbers/Number"));

            // After half a second Left wraps from 1 to 10, and two Right taps go 10, 1, 2.
            Do("0.5", "Numbers/Left");
            Assert.Equal("10", Text("Numbers/Number"));
            Do("0.5", "Numbers/Right", "0.5", "Numbers/Right");
            Assert.Equal("2", Text("Numbers/Number"));

            // Tapping the number speaks the number shown.
            Do("0.5", "Numbers/Number");
            Assert.True(Assets.Scripts.Application.AppMediaPlayer.IsSoundPlaying("en_2"));
        }
    }
}

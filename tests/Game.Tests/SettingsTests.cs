/*
 * Tests for the settings bars, the saved options and the languages. Each bar is opened from its
 * page's Settings button, a radio in its list is changed, and the choice is confirmed with Done or
 * dropped through Title. Later checks read the saved choice back from the bar, from AppOptions, or
 * after a restart. LaunchIn starts the scene with a fixed localizer language instead of the
 * device's. CheckedRadio checks that exactly one toggle is on and returns its index.
 */
using System;
using System.Globalization;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.CheckForFull;
using Assets.Scripts.Localizer;
using Assets.Scripts.Pages.Settings;
using UnityEngine;
using Xunit;
using Application = Assets.Scripts.Application;

namespace Game.Tests
{
    public class SettingsTests : SceneTest
    {
        /// <summary>
        /// Path prefixes for the content of the Numbers and Balloons settings bars.
        /// </summary>
        private const string NumbersBar = "Numbers/SettingsBar/Content/";
        private const string BalloonsBar = "Balloons/SettingsBar/Content/";

        [Fact]
        public void EverySettingsBarShowsTheSavedChoiceSavesItOnDoneAndOpensAgain()
        {
            Launch();
            Do("MainMenu/Play");
            foreach (var page in new[] { "Numbers", "Counting", "Addition", "Exercises", "Balloons", "Memory" })
            {
                var bar = page + "/SettingsBar/Content/";
                // The balloons page is opened by its Largest button. The waits of one second give
                // the page and its bar time to open.
                Do("GameMenu/" + (page == "Balloons" ? "Largest" : page), "1", page + "/Settings", "1");
                Assert.NotEqual("", Text(bar + "Title(Clone)"));
                var toggles = Program.Find(bar + "1/List").GetComponentsInChildren<UIToggle>();
                // Taking the next radio, wrapped, always gives a different choice: with three
                // toggles and index 2 checked it gives (2 + 1) % 3 = 0.
                var chosen = (CheckedRadio(bar) + 1) % toggles.Length;

                // Done, followed by a wait, closes the bar. Reopening it shows the new radio
                // checked, so the choice was saved.
                Do(bar + "1/List/" + chosen, bar + "Done(Clone)", "5");
                Assert.False(Program.Find(page + "/SettingsBar").activeSelf);
                Do(page + "/Settings", "1");
                Assert.Equal(chosen, CheckedRadio(bar));
                // The first back closes the bar and the second leaves the page.
                Do("back", "1", "back");
            }
        }

        [Fact]
        public void BalloonsBarTitleDiscardsTheChoiceAndDoneSavesItAndRebuildsTheGame()
        {
            Launch();
            Do("MainMenu/Play", "GameMenu/Largest", "1", "Balloons/Settings", "1");
            Assert.Equal(Color.white, Get<UISprite>(BalloonsBar + "3/0").color);
            // Option 2 of child 3 and radio 3 are chosen, and the screen print shows option 2 grey
            // and radio 3, labelled 1 - 99, on.
            Do(BalloonsBar + "3/2", BalloonsBar + "1/List/3");
            Assert.Equal(1, OnScreen(BalloonsBar + "TripleButton(Clone)/2: [sprite, grey]"));
            Assert.Equal(0, OnScreen(BalloonsBar + "TripleButton(Clone)/4: [sprite, grey]"));
            Assert.Equal(1, OnScreen(BalloonsBar + "Range(Clone)/List/3. 4. 1 - 99: [on]"));

            // Tapping the title closes the bar without saving: the game keeps two balloons and
            // CompareRange stays From1To20.
            Do(BalloonsBar + "Title(Clone)", "5");
            Assert.False(Program.Find("Balloons/SettingsBar").activeSelf);
            Assert.Equal(2, Program.Find("Balloons/Container").transform.childCount);
            Assert.Equal(EnumCompareRange.From1To20, Application.AppOptions.CompareRange);

            Do("Balloons/Settings", "1");
            // Reopened, the bar shows radio 1 checked again.
            Assert.Equal(1, CheckedRadio(BalloonsBar));
            Assert.Equal(Color.gray, Get<UISprite>(BalloonsBar + "3/2").color);
            // Done with the same choices rebuilds the game with four balloons and saves From1To99
            // and Balloons4.
            Do(BalloonsBar + "3/2", BalloonsBar + "1/List/3", BalloonsBar + "Done(Clone)", "5");
            Assert.Equal(4, Program.Find("Balloons/Container").transform.childCount);
            Assert.Equal(EnumCompareRange.From1To99, Application.AppOptions.CompareRange);
            Assert.Equal(EnumCountBalloons.Balloons4, Application.AppOptions.CountBalloons);
        }

        [Fact]
        public void PageSettingsButtonIsDeadWhileItsBarIsOpenButSimpleButtonsWork()
        {
            Launch();
            // Settings is tapped twice, but the content still has three children, so the second
            // tap builds nothing more.
            Do("MainMenu/Play", "GameMenu/Numbers", "1.1", "Numbers/Settings", "Numbers/Settings");
            Assert.Equal(3, Program.Find("Numbers/SettingsBar/Content").transform.childCount);
            // Plain buttons still work while the bar is open: Right steps the number to 2.
            Do("Numbers/Right");
            Assert.Equal("2", Text("Numbers/Number"));
        }

        [Fact]
        public void ChosenRangeSurvivesARestart()
        {
            Launch();
            // Choosing radio 1 makes 11 the first number shown.
            Do("MainMenu/Play", "GameMenu/Numbers", "Numbers/Settings", "1", NumbersBar + "1/List/1", NumbersBar + "Done(Clone)");
            Assert.Equal("11", Text("Numbers/Number"));

            // PlayerPrefs are cleared only in the base constructor, so the relaunched game reads
            // the saved range and shows 11 again.
            Engine.Reset();
            Launch();
            Do("MainMenu/Play", "GameMenu/Numbers", "1.1");
            Assert.Equal("11", Text("Numbers/Number"));
        }

        [Fact]
        public void ChosenNumbersLanguageSpeaksFromItsFolderAndIsSavedAndShown()
        {
            Launch();
            // The base constructor deletes Resources, so en_1 exists only in the German folder;
            // hearing it later shows that numbers are spoken from there.
            Sound("German", "en_1");
            Do("MainMenu/Language", "Languages/German");
            Assert.Equal("MainMenu", Page);
            Assert.Equal("German", PlayerPrefs.GetString("Language"));
            Assert.Equal(1, OnScreen("MainMenu/Language: [sprite German]"));

            Do("MainMenu/Play", "GameMenu/Numbers", "1.1");
            Assert.True(Application.AppMediaPlayer.IsSoundPlaying("en_1"));
        }

        [Fact]
        public void LocalizersFollowTheChosenOrTheDeviceLanguage()
        {
            LaunchIn("Russian");
            Assert.Equal("Russian", App.SoundsPath);
            Assert.Equal("Russian", App.ChildlockLanguage);
            Assert.Equal("Russian", Get<UISprite>("MainMenu/Childlock").spriteName);
            Do("MainMenu/Play", "GameMenu/Numbers", "Numbers/Settings");
            Assert.Equal("Числа", Text(NumbersBar + "Title(Clone)"));

            var culture = CultureInfo.CurrentUICulture;
            try
            {
                // The UI culture is set to Japanese and a plain Launch leaves the localizer on the
                // device language. The finally block restores the culture so later tests are
                // unaffected.
                CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
                Engine.Reset();
                Launch();
                Assert.Equal("Japanese", App.SoundsPath);
                Do("MainMenu/Play", "GameMenu/Numbers", "Numbers/Settings");
                Assert.Equal("数字", Text(NumbersBar + "Title(Clone)"));
                // The Japanese title uses the JapaneseFont found under the title itself.
                Assert.Same(Get<UIFont>(NumbersBar + "Title(Clone)/JapaneseFont"), Get<UILabel>(NumbersBar + "Title(Clone)").bitmapFont);
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void RussianTurnsPromptsOffAndAnUnusableNumbersLanguageFallsBackToTheSoundsPath()
        {
            // The saved language "Sounds/German" cannot be used, so under Russian NumbersLanguage
            // falls back to the sounds path, "Russian".
            PlayerPrefs.SetString("Language", "Sounds/German");
            PlayerPrefs.Save();
            LaunchIn("Russian");
            Assert.Equal("Russian", Application.AppOptions.NumbersLanguage);
            Assert.False(App.ShowPromotion || App.NewsNotify || App.RateAppNotify || App.ShowCreditMessage
                || App.ShowGetFullVersionAllInOnePopup || App.ChechAllInOneSubscription);
            Assert.Equal("Да", CheckForFullHelper.CanselText);

            // LaunchIn resets the engine each time, so both languages start from scratch; with
            // them the flags are on and Default is used for sounds and the childlock sprite.
            foreach (var language in new[] { "English", "Default" })
            {
                LaunchIn(language);
                Assert.True(App.ShowPromotion && App.NewsNotify && App.ChechAllInOneSubscription);
                Assert.Equal("Default", App.SoundsPath);
                Assert.Equal("Default", Get<UISprite>("MainMenu/Childlock").spriteName);
            }
        }

        [Fact]
        public void BuyFullPopupFillsTheScreenAndBuyLeavesTheAppUnpaid()
        {
            Launch();
            // Tapping BuyFullVersion on the main menu neither hides it nor makes the app full.
            Do("MainMenu/BuyFullVersion");
            Assert.True(Program.Find("MainMenu/BuyFullVersion").activeSelf);
            Assert.False(ApplicationBase.Current.IsFullVersion);

            Do("MainMenu/Play", "GameMenu/FullVersion");
            // The popup still opens after leaving it once with back.
            Do("back", "GameMenu/FullVersion");
            Assert.Equal("BuyFull(Clone)", Page);
            // The popup sprite is sized to the full screen.
            Assert.Equal(Screen.width, Get<UISprite>("BuyFull(Clone)").width);
            Assert.Equal(Screen.height, Get<UISprite>("BuyFull(Clone)").height);
            // Buy returns to the game menu and destroys the popup, yet the app stays unpaid.
            Do("BuyFull(Clone)/Buy");
            Assert.Equal("GameMenu", Page);
            Assert.Null(Program.Find("BuyFull(Clone)"));
            Assert.False(ApplicationBase.Current.IsFullVersion);
        }

        private void LaunchIn(string language)
        {
            // Resetting first lets LaunchIn run several times in one test. The localizer is set
            // before the root wakes, since Launch calls configure before SetActive.
            Engine.Reset();
            Launch(root =>
            {
                root.GetComponent<AppLocalizer>().SystemLanguage = false;
                root.GetComponent<AppLocalizer>().SelectedLanguage = language;
            });
        }

        private static int CheckedRadio(string bar)
        {
            // Assert.Single fails unless exactly one toggle is on, and FindIndex gives its
            // position in GetComponentsInChildren order.
            var toggles = Program.Find(bar + "1/List").GetComponentsInChildren<UIToggle>();
            Assert.Single(toggles, toggle => toggle.value);
            return Array.FindIndex(toggles, toggle => toggle.value);
        }
    }
}

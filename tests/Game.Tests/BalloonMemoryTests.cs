/*
 * Tests for the balloon comparison game, the cloud memory game and the play button's pulse. Each
 * test launches the scene, drives it through Do with taps and numeric waits, and reads the result
 * back through the helpers at the end of the class. Numbers parses the balloon labels, and Pairs
 * groups the clouds by their label text. Shown, Clouds, Y and Angle read label visibility, cloud
 * count, height and sun rotation. Fixing UnityEngine.Random's seed makes the balloon numbers the
 * same on every run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Pages.Menu;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BalloonMemoryTests : SceneTest
    {
        [Fact]
        public void RightBalloonSendsAllUpForANewRoundAndTheFourthRightAnswerInARowShowsThePrize()
        {
            // With a fixed seed the rounds draw the same numbers on each run, so the streak and
            // the prize round can be asserted exactly.
            UnityEngine.Random.seed = 3;
            Launch();
            Do("MainMenu/Play", "GameMenu/Largest");
            for (var round = 1; round <= 6; round++)
            {
                Do("5");
                var numbers = Numbers();
                // With default options there are two balloons with different numbers, so Max and
                // Min below point to two different balloons.
                Assert.Equal(2, numbers.Distinct().Count());
                var right = Balloon(Array.IndexOf(numbers, numbers.Max()));
                var wrong = Balloon(Array.IndexOf(numbers, numbers.Min()));
                // Only in round 3 is the wrong balloon tapped first; the numbers must not change,
                // because a wrong tap does not end the round.
                if (round == 3)
                {
                    Do(wrong, "1");
                    Assert.Equal(numbers, Numbers());
                }
                Do(right, "1");
                // After the right tap and a one-second wait, both balloons sit above a local y of
                // 500.
                Assert.True(Y(right) > 500 && Y(wrong) > 500);
                // This holds in round 3 too, where this balloon was tapped wrong before the right
                // one.
                Assert.True(Get<BoxCollider>(wrong).enabled);
                Assert.NotEqual(numbers, Numbers());
                // the wrong tap of round 3 breaks the streak, so only round 6 is the fourth in a row
                Assert.Equal(round == 6, Program.Find("Balloons/Prize").activeSelf);
            }
        }

        [Fact]
        public void EveryBalloonButTheLargestOrSmallestSinksAndTheRangeOneToTenReachesTen()
        {
            UnityEngine.Random.seed = 5;
            // These options are saved before Launch so the game starts with them: four balloons,
            // each numbered from 1 to 10 as asserted below.
            PlayerPrefs.SetInt("CompareRange", 10);
            PlayerPrefs.SetInt("CountBalloons", 4);
            PlayerPrefs.Save();
            Launch();
            Do("MainMenu/Play");
            var seen = new List<int>();
            // Both modes are played, eight rounds each, with back returning to the game menu in
            // between.
            foreach (var largest in new[] { true, false })
            {
                Do(largest ? "GameMenu/Largest" : "GameMenu/Smallest");
                for (var round = 0; round < 8; round++)
                {
                    var numbers = Numbers();
                    Assert.Equal(4, numbers.Distinct().Count());
                    Assert.All(numbers, number => Assert.InRange(number, 1, 10));
                    // Numbers from all 16 rounds are gathered, so the last assertion shows that 10
                    // can be drawn.
                    seen.AddRange(numbers);
                    var right = Balloon(Array.IndexOf(numbers, largest ? numbers.Max() : numbers.Min()));
                    // The four indices map to paths and the right one is dropped, leaving three
                    // wrong balloons.
                    var wrong = Enumerable.Range(0, 4).Select(Balloon).Where(path => path != right).ToArray();
                    Do(wrong);
                    Do("1");
                    // The wrong taps do not end the round, so the same numbers are still shown.
                    Assert.Equal(numbers, Numbers());
                    // Each wrongly tapped balloon loses its collider and ends lower than the right
                    // one.
                    Assert.All(wrong, path => Assert.True(!Get<BoxCollider>(path).enabled && Y(path) < Y(right)));
                    Do(right, "1");
                }
                Do("back");
            }
            Assert.Contains(10, seen);
        }

        [Fact]
        public void PairsOfCloudsFlashAwayAndAClearedBoardShowsTheSunUntilTapped()
        {
            Launch();
            Do("MainMenu/Play", "GameMenu/Memory");
            // The six clouds carry three label values, so grouping by label gives three pairs of
            // two.
            var pairs = Pairs();
            Assert.Equal(new[] { 2, 2, 2 }, pairs.Select(pair => pair.Length));
            Assert.Equal(6, OnScreen("Memory/Clouds/Cloud(Clone): [sprite cloud]"));
            // All labels start hidden, so the numbers are not shown before a tap.
            Assert.All(pairs.SelectMany(pair => pair), cloud => Assert.False(Shown(cloud)));
            Do(pairs[0][0]);
            Assert.True(Shown(pairs[0][0]));
            // Half a second after the matching tap both clouds are still there, but the second one
            // no longer takes taps; after another 0.6 seconds the pair is gone.
            Do(pairs[0][1], "0.5");
            Assert.Equal(6, Clouds());
            Assert.False(Get<BoxCollider>(pairs[0][1]).enabled);
            Do("0.6");
            Assert.Equal(4, Clouds());

            // Pairs is read again because only four clouds remain; tapping them in group order
            // matches both remaining pairs.
            Do(Pairs().SelectMany(pair => pair).ToArray());
            // 1.3 seconds after the last pair the sun is still hidden, and 0.3 seconds later it
            // shows.
            Do("1.3");
            Assert.False(Program.Find("Memory/Sun").activeSelf);
            Do("0.3");
            Assert.Equal(1, OnScreen("Memory/Sun/Background: [picture blank]"));
            // While the sun is shown, the Back and Settings buttons are hidden.
            Assert.False(Program.Find("Memory/Back").activeSelf || Program.Find("Memory/Settings").activeSelf);

            // Tapping the sun deals a fresh board of six clouds, hides the sun and restores both
            // buttons.
            Do("Memory/Sun");
            Assert.Equal(6, Clouds());
            Assert.False(Program.Find("Memory/Sun").activeSelf);
            Assert.True(Program.Find("Memory/Back").activeSelf && Program.Find("Memory/Settings").activeSelf);
        }

        [Fact]
        public void SunsTakeThreeTurnsOfRotationThenStartAgain()
        {
            Launch();
            Do("MainMenu/Play", "GameMenu/Memory");
            // degrees per second of the background and the foreground: sun 1 turns only its background
            foreach (var speeds in new[] { new[] { -10, 0 }, new[] { -5, 5 }, new[] { -60, 60 }, new[] { -10, 0 } })
            {
                // Each pass clears the board, waits two seconds for the sun, and measures how far
                // its two parts turn in one second.
                Do(Pairs().SelectMany(pair => pair).ToArray());
                Do("2");
                var before = new[] { Angle("Background"), Angle("Foreground") };
                Do("1");
                // The difference is wrapped into -180..180 so a pass through 0 still counts: from
                // 355 to 345 gives (345 - 355 + 540) % 360 - 180 = -10.
                Assert.InRange((Angle("Background") - before[0] + 540) % 360 - 180, speeds[0] - 1, speeds[0] + 1);
                Assert.InRange((Angle("Foreground") - before[1] + 540) % 360 - 180, speeds[1] - 1, speeds[1] + 1);
                // Where the foreground speed is 0, its angle stays exactly 0.
                Assert.True(speeds[1] != 0 || Angle("Foreground") == 0);
                // The fourth entry repeats the first, so the fourth sun turns like the first one.
                Do("Memory/Sun");
            }
        }

        [Fact]
        public void TheSameCloudTwiceIsNoPairAndATapAfterAFailedPairShowsOnlyTheNewNumber()
        {
            Launch();
            Do("MainMenu/Play", "GameMenu/Memory");
            var pairs = Pairs();
            // Tapping one cloud twice is not a pair: two seconds later all six clouds remain and
            // both tapped labels are still shown.
            Do(pairs[0][0], pairs[0][0], pairs[1][0], "2");
            Assert.Equal(6, Clouds());
            Assert.True(Shown(pairs[0][0]) && Shown(pairs[1][0]));

            // The next tap hides both earlier labels and shows only its own.
            Do(pairs[2][0]);
            Assert.False(Shown(pairs[0][0]) || Shown(pairs[1][0]));
            Assert.True(Shown(pairs[2][0]));
            Do(pairs[2][1], "1.2");
            Assert.Equal(4, Clouds());
        }

        [Fact]
        public void PlayButtonPulsesByItsOwnScalePlusNinePercentUntilTappedOrDisabled()
        {
            // The Play button's scale is set to (2, 1, 1) before the root wakes, so the pulse
            // starts from this scale.
            Launch(root => Program.Find("MainMenu/Play").transform.localScale = new Vector3(2, 1, 1));
            var play = Program.Find("MainMenu/Play").transform;
            var xs = new List<float>();
            for (var frame = 0; frame < 60; frame++)
            {
                Engine.Frame();
                xs.Add(play.localScale.x);
                // On each of 60 frames both axes stay between their own scale and about 0.09 above
                // it.
                Assert.InRange(play.localScale.x, 2f, 2.0901f);
                Assert.InRange(play.localScale.y, 1f, 1.0901f);
            }
            // The extremes show that the pulse really moves across nearly its whole range.
            Assert.True(xs.Max() > 2.08f && xs.Min() < 2.01f);

            // Once Play is tapped the scale stays frozen; back to the main menu and half a second
            // later it moves again.
            Do("MainMenu/Play");
            var scale = play.localScale;
            Do("1");
            Assert.Equal(scale, play.localScale);
            Do("back", "0.5");
            Assert.NotEqual(scale, play.localScale);

            // Disabling the ButtonScaling component stops the pulse as well.
            Get<ButtonScaling>("MainMenu/Play").enabled = false;
            scale = play.localScale;
            Do("1");
            Assert.Equal(scale, play.localScale);
        }

        /// <summary>
        /// Balloons are addressed by their child index under the container.
        /// </summary>
        private static string Balloon(int index)
        {
            return "Balloons/Container/" + index;
        }

        private static int[] Numbers()
        {
            var count = Program.Find("Balloons/Container").transform.childCount;
            // int.Parse throws if a balloon label is not a whole number.
            return Enumerable.Range(0, count).Select(i => int.Parse(Text(Balloon(i) + "/Label"))).ToArray();
        }

        private static float Y(string path)
        {
            return Program.Find(path).transform.localPosition.y;
        }

        private static int Clouds()
        {
            return Program.Find("Memory/Clouds").transform.childCount;
        }

        private static string[][] Pairs()
        {
            // LINQ's GroupBy keeps groups in order of first appearance, so clouds with equal
            // labels become one pair.
            return Enumerable.Range(0, Clouds()).Select(i => "Memory/Clouds/" + i)
                .GroupBy(cloud => Text(cloud + "/Label")).Select(pair => pair.ToArray()).ToArray();
        }

        private static bool Shown(string cloud)
        {
            return Program.Find(cloud + "/Label").activeSelf;
        }

        private static float Angle(string sun)
        {
            // Unity reports localEulerAngles in 0..360, so callers wrap the differences
            // themselves.
            return Program.Find("Memory/Sun/" + sun).transform.localEulerAngles.z;
        }
    }
}

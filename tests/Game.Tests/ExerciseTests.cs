/*
 * Tests for the counting, addition and exercises pages. RightAnswer works out the expected answer
 * from the screen itself: on the counting page it is the number of flowers, and elsewhere it comes
 * from the three formula labels. AnswerPath finds the answer button whose label does or does not
 * match it, and Answer taps that button and waits a second. The tests cover sounds, when a new
 * round starts, the prize after four right answers in a row, the formula swap animation, and the
 * ranges the generators keep to.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Player = Assets.Scripts.Application;

namespace Game.Tests
{
    public class ExerciseTests : SceneTest
    {
        /// <summary>
        /// The number of flowers on the counting page, else the formula's result.
        /// </summary>
        private static int RightAnswer(string page)
        {
            if (page == "Counting")
            {
                return Program.Find("Counting/Items").transform.childCount;
            }
            // Formula labels 0, 1 and 2 hold the first operand, the sign and the second operand.
            // Any sign other than "+" counts as minus: "7", "-", "3" gives 4.
            var first = int.Parse(Text(page + "/Formula/0"));
            var second = int.Parse(Text(page + "/Formula/2"));
            return Text(page + "/Formula/1") == "+" ? first + second : first - second;
        }

        private static List<string> Answers(string page)
        {
            return Enumerable.Range(0, 3).Select(i => Text(page + "/Answers/" + i)).ToList();
        }

        private static string AnswerPath(string page, bool right)
        {
            var answer = RightAnswer(page).ToString();
            // (text == answer) == right picks the first matching label for a right answer and the
            // first non-matching one for a wrong answer. With labels "3", "5", "8" and answer 5,
            // right gives index 1 and wrong gives index 0.
            return page + "/Answers/" + Answers(page).FindIndex(text => (text == answer) == right);
        }

        /// <summary>
        /// Taps the right or a wrong answer and waits until its bounce has ended.
        /// </summary>
        private static void Answer(string page, bool right)
        {
            Do(AnswerPath(page, right), "1");
        }

        [Fact]
        public void CountingSpeaksATappedFlowerAndOnlyARightAnswerStartsANewRound()
        {
            Launch();
            // Silent sound files en_1 to en_5 are written so that playing a number can be
            // observed.
            for (var i = 1; i <= 5; i++)
            {
                Sound("Default", "en_" + i);
            }
            Do("MainMenu/Play", "GameMenu/Counting");
            var count = RightAnswer("Counting");
            Assert.Equal(count, OnScreen("Counting/Items/Flower(Clone): [sprite Tulip]"));
            // The last flower has index count - 1, and tapping it speaks the full count.
            Do("Counting/Items/" + (count - 1));
            Assert.True(Player.AppMediaPlayer.IsSoundPlaying("en_" + count));

            // Unity's == null is true once an object is destroyed. The flower stays after a wrong
            // answer, and also right after the right tap, but is gone one second later.
            var flower = Program.Find("Counting/Items/0");
            Answer("Counting", false);
            Assert.False(flower == null);
            Do(AnswerPath("Counting", true));
            Assert.False(flower == null);
            Do("1");
            Assert.True(flower == null);
        }

        [Fact]
        public void AdditionShowsTheFruitsAndWritesTheRightAnswerIntoTheFormula()
        {
            Launch();
            Do("MainMenu/Play", "GameMenu/Addition");
            // The fruit transforms are kept before answering, so their destruction can be checked
            // afterwards.
            var items = Program.Find("Addition/Items").transform.Cast<Transform>().ToList();
            // The first operand equals the number of apples shown and the second the number of
            // pears.
            Assert.Equal(Text("Addition/Formula/0"), OnScreen("Addition/Items/Apple(Clone): [sprite apple]").ToString());
            Assert.Equal(Text("Addition/Formula/2"), OnScreen("Addition/Items/Pear(Clone): [sprite pear]").ToString());

            var answer = RightAnswer("Addition").ToString();
            Do(AnswerPath("Addition", true));
            // The right answer is written into the fifth formula label at once. A second later it
            // is back to "?" and the old fruit are destroyed.
            Assert.Equal(answer, Text("Addition/Formula/4"));
            Do("1");
            Assert.Equal("?", Text("Addition/Formula/4"));
            Assert.All(items, item => Assert.True(item == null));
        }

        [Fact]
        public void ExercisesStartAfreshAfterLeavingAndComingBack()
        {
            Launch();
            Do("MainMenu/Play");
            var formulas = new HashSet<string>();
            // Each of five visits finds "?" in the result slot, answers right, and leaves at once
            // with back.
            for (var visit = 0; visit < 5; visit++)
            {
                Do("GameMenu/Exercises");
                Assert.Equal("?", Text("Exercises/Formula/4"));
                formulas.Add(string.Join(" ", Enumerable.Range(0, 3).Select(i => Text("Exercises/Formula/" + i))));
                Do(AnswerPath("Exercises", true), "back");
            }
            // More than one distinct formula across the visits shows that a new one is drawn on
            // return.
            Assert.True(formulas.Count > 1);
        }

        [Fact]
        public void PrizeClosesOnlyAfterASecondAndItsCallbackResetsTheStreak()
        {
            Launch();
            Do("MainMenu/Play", "GameMenu/Counting");
            var prize = Program.Find("Counting/Prize");
            // Three right answers do not show the prize, and the fourth does.
            for (var i = 0; i < 3; i++)
            {
                Answer("Counting", true);
            }
            Assert.False(prize.activeSelf);
            Do(AnswerPath("Counting", true));
            Assert.Equal(1, OnScreen("Counting/Prize: [picture blank]"));
            // A tap right after the prize appears does not close it; after one second a tap does.
            Do("Counting/Prize");
            Assert.True(prize.activeSelf);
            Do("1", "Counting/Prize");
            Assert.False(prize.activeSelf);

            // After the prize closes, three right answers again show nothing, so the streak has
            // started again from zero.
            for (var i = 0; i < 3; i++)
            {
                Answer("Counting", true);
            }
            Assert.False(prize.activeSelf);
            Answer("Counting", true);
            Assert.True(prize.activeSelf);
        }

        [Fact]
        public void FormulaSwapRingsTheBellAndSwapsTheMiddleLabelsBackAndForth()
        {
            Launch();
            Sound("Default", "magic_bell");
            Do("MainMenu/Play", "GameMenu/Addition");
            // Label 1 is the sign and label 2 the second operand; these two trade places.
            var sign = Program.Find("Addition/Formula/1").transform;
            var operand = Program.Find("Addition/Formula/2").transform;
            var signX = sign.localPosition.x;
            var operandX = operand.localPosition.x;

            var signY = sign.localPosition.y;

            Do("Addition/Formula");
            Assert.True(Player.AppMediaPlayer.IsSoundPlaying("magic_bell"));
            // The first leg only climbs to the detour height.
            Do("0.2");
            // Positions are compared to two decimal places. At 0.2 seconds the sign has only
            // risen, and by 1.3 seconds the two labels have swapped x.
            Assert.Equal(signX, sign.localPosition.x, 2);
            Assert.True(sign.localPosition.y > signY);
            Do("1.1");
            Assert.Equal(operandX, sign.localPosition.x, 2);
            Assert.Equal(signX, operand.localPosition.x, 2);

            // A second tap swaps them back to their starting x within 1.3 seconds.
            Do("Addition/Formula", "1.3");
            Assert.Equal(signX, sign.localPosition.x, 2);
            Assert.Equal(operandX, operand.localPosition.x, 2);
        }

        [Fact]
        public void WrongAnswerPlaysAnIncorrectSoundAndResetsTheStreak()
        {
            Launch();
            for (var i = 1; i <= 6; i++)
            {
                Sound("Default", "incorrect" + i);
            }
            Do("MainMenu/Play", "GameMenu/Addition");
            for (var i = 0; i < 3; i++)
            {
                Answer("Addition", true);
            }
            Do(AnswerPath("Addition", false));
            // Any one of the six incorrect sounds may play, so the check only asks that one of
            // them does.
            Assert.Contains(Enumerable.Range(1, 6), i => Player.AppMediaPlayer.IsSoundPlaying("incorrect" + i));

            // The wrong answer broke the streak of three, so three more right answers show no
            // prize and the fourth does.
            for (var i = 0; i < 3; i++)
            {
                Answer("Addition", true);
            }
            Assert.False(Program.Find("Addition/Prize").activeSelf);
            Answer("Addition", true);
            Assert.True(Program.Find("Addition/Prize").activeSelf);
        }

        [Fact]
        public void AnswersAreDistinctAndEachGeneratorKeepsToItsDefaultRange()
        {
            Launch();
            Do("MainMenu/Play");
            // Each page plays eight rounds and is then left with back.
            foreach (var page in new[] { "Counting", "Addition", "Exercises" })
            {
                Do("GameMenu/" + page);
                for (var round = 0; round < 8; round++)
                {
                    var answers = Answers(page).Select(int.Parse).ToList();
                    var right = RightAnswer(page);
                    // Every round offers three distinct, non-negative answers, one of them right.
                    Assert.Equal(3, answers.Distinct().Count());
                    Assert.All(answers, answer => Assert.True(answer >= 0));
                    Assert.Contains(right, answers);
                    if (page == "Counting")
                    {
                        Assert.InRange(right, 1, 5);
                    }
                    else
                    {
                        // Operands stay within 0..10 and results within 0..20. Addition shows only
                        // "+", while exercises may show "+" or "-".
                        Assert.InRange(int.Parse(Text(page + "/Formula/0")), 0, 10);
                        Assert.InRange(int.Parse(Text(page + "/Formula/2")), 0, 10);
                        Assert.InRange(right, 0, 20);
                        Assert.Contains(Text(page + "/Formula/1"), page == "Addition" ? new[] { "+" } : new[] { "+", "-" });
                    }
                    Answer(page, true);
                }
                Do("back");
            }
        }
    }
}

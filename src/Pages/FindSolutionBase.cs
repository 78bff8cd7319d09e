using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using Assets.Scripts.Pages.FindSolution;
using Assets.Scripts.Pages.Settings;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Pages
{
    /// <summary>
    /// The exercise pages' shared game: a task, answers to tap below it, and a prize for four
    /// right answers in a row.
    /// </summary>
    public abstract class FindSolutionBase : PageBase
    {
        #region Settings

        /// <summary>
        /// As in FindMaxMinPage: the prize comes on the fourth right answer in a row, and the
        /// sound numbers are incorrect1 to incorrect6 and correct1 to correct11.
        /// </summary>
        private const int PassLevelsToPrize = 4;
        private const int IncorrectSoundsMax = 7;
        private const int CorrectSoundsMax = 12;

        public FormulaSet FormulaSet;
        public AnswerSet AnswerSet;
        public Transform ItemsParent;
        public UIButtonLockable ButtonSettings;
        public Prize Prize;

        protected readonly List<Transform> Items = new List<Transform>();
        protected int Score;
        protected int FormulaPart1;
        protected int FormulaPart2;
        protected int CorrectAnswer;

        #endregion

        #region UnityCallbacks

        protected override void Start()
        {
            base.Start();
            ButtonSettings.Click += (sender, e) => ShowSettings();
        }

        #endregion

        /// <summary>
        /// Makes a new task and shows it.
        /// </summary>
        protected abstract void InitGame();

        protected abstract void ShowSettings();

        protected void SetNumbersEvents()
        {
            foreach (var answer in AnswerSet.Answers)
                answer.Click = CheckAnswer;
        }

        /// <summary>
        /// Runs on the tap; the returned action runs after the answer's bounce, so a right answer
        /// starts the next task only then.
        /// </summary>
        private Action CheckAnswer(string answer)
        {
            if (answer != CorrectAnswer.ToString())
            {
                Application.AppMediaPlayer.PlaySound(MediaPlayer.Incorrect + Random.Range(1, IncorrectSoundsMax));
                Score = 0;
                return null;
            }

            Application.AppMediaPlayer.PlaySound(MediaPlayer.Correct + Random.Range(1, CorrectSoundsMax));
            // The counting page has no formula.
            if (FormulaSet != null)
                FormulaSet.AnimateAnswer(CorrectAnswer);

            Score++;
            if (Score == PassLevelsToPrize)
                Prize.ShowPrize(() => Score = 0);

            return InitGame;
        }

        /// <summary>
        /// Writes the right answer and distinct wrong ones into the answer labels in random order.
        /// Wrong answers are at most as far from the right one as there are answers, and never
        /// negative, so there are always enough of them.
        /// </summary>
        protected void UpdateAnswers()
        {
            var answersCount = AnswerSet.Answers.Length;
            var answers = new List<int> { CorrectAnswer };
            while (answers.Count < answersCount)
            {
                var wrongAnswer = CorrectAnswer + Random.Range(-answersCount, answersCount + 1);
                if (wrongAnswer >= 0 && !answers.Contains(wrongAnswer))
                    answers.Add(wrongAnswer);
            }

            answers.Shuffle();
            for (var i = 0; i < answersCount; i++)
                AnswerSet.Answers[i].Text.text = answers[i].ToString();
        }

        protected void ClearItems()
        {
            foreach (var item in Items)
                Destroy(item.gameObject);
            Items.Clear();
        }

        /// <summary>
        /// Puts count items in one row centred on ItemsParent, one partWidth apart: 3 items with
        /// parts 300 wide go to x = -300, 0 and 300. With fitToPart an item wider than its part is
        /// scaled down to fit.
        /// </summary>
        protected void AddItems(int count, GameObject prefab, float partWidth, bool fitToPart)
        {
            for (var i = 0; i < count; i++)
            {
                var item = NGUITools.AddChild(ItemsParent.gameObject, prefab).transform;
                item.localPosition = new Vector3((i - (count - 1) / 2f) * partWidth, 0);

                var widget = item.GetComponentInChildren<UIWidget>();
                if (fitToPart && widget.width > partWidth)
                    item.localScale = Vector3.one * (partWidth / widget.width);

                Items.Add(item);
            }
        }

        protected void GenerateCountingAnswer()
        {
            switch (Application.AppOptions.CountningRange)
            {
                case EnumCountingRange.From1To5:
                    CorrectAnswer = Random.Range(1, 6);
                    break;
                case EnumCountingRange.From5To10:
                    CorrectAnswer = Random.Range(5, 11);
                    break;
                default:
                    CorrectAnswer = Random.Range(1, 11);
                    break;
            }
        }

        /// <summary>
        /// Each addend is at most 10, as the tree has ten places for apples and ten for pears.
        /// </summary>
        protected List<string> GenerateAdditionAnswer()
        {
            var max = Application.AppOptions.AdditionRange == EnumAdditionRange.From0To5 ? 5 : 10;
            FormulaPart1 = Random.Range(0, max + 1);
            FormulaPart2 = Random.Range(0, max + 1);
            CorrectAnswer = FormulaPart1 + FormulaPart2;
            return FormulaParts("+");
        }

        /// <summary>
        /// An addition or a subtraction at random; a subtraction takes the larger operand first,
        /// so its result is never negative.
        /// </summary>
        protected List<string> GenerateAdvancedAnswer()
        {
            var max = GetAdvancedMax(Application.AppOptions.AdvancedExerciseRange);
            FormulaPart1 = Random.Range(0, max + 1);
            FormulaPart2 = Random.Range(0, max + 1);

            if (Random.Range(0, 2) == 0)
            {
                CorrectAnswer = FormulaPart1 + FormulaPart2;
                return FormulaParts("+");
            }

            if (FormulaPart1 < FormulaPart2)
            {
                var part = FormulaPart1;
                FormulaPart1 = FormulaPart2;
                FormulaPart2 = part;
            }
            CorrectAnswer = FormulaPart1 - FormulaPart2;
            return FormulaParts("-");
        }

        private List<string> FormulaParts(string operation)
        {
            return new List<string> { FormulaPart1.ToString(), operation, FormulaPart2.ToString() };
        }

        private static int GetAdvancedMax(EnumAdvancedExerciseRange range)
        {
            switch (range)
            {
                case EnumAdvancedExerciseRange.From0To5:
                    return 5;
                case EnumAdvancedExerciseRange.From0To15:
                    return 15;
                case EnumAdvancedExerciseRange.From0To20:
                    return 20;
                case EnumAdvancedExerciseRange.From0To50:
                    return 50;
                case EnumAdvancedExerciseRange.From0To100:
                    return 100;
                default:
                    return 10;
            }
        }
    }
}

/*
 * Runs the formula-only exercise, with the white formula in the screen center and no items placed.
 * Each visit resets the score, and InitGame generates an advanced formula and refreshes the
 * answers. The settings popup gets InitGame as its callback.
 */
using Assets.Scripts.Pages.Settings;
using UnityEngine;

namespace Assets.Scripts.Pages
{
    public class AdvancedExercisesPage : FindSolutionBase
    {
        #region Settings

        public AdvancedExerciseSettings AdvancedExerciseSettings;
        public UITexture Background;

        #endregion

        #region UnityCallbacks

        protected override void Awake()
        {
            base.Awake();
            // The background is sized to the screen only in Awake, so a later resolution change
            // does not resize it.
            Background.height = Screen.height;
            Background.width = Screen.width;
        }

        protected override void Start()
        {
            base.Start();
            SetNumbersEvents();
            FormulaSet.SetFormulaColor(Color.white);
            FormulaSet.FormulaResetPosition(FindSolution.FormulaSet.FormulaPosition.Center, true);
        }

        #endregion

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            FlurryAgent.Instance.logEvent("AdvancedExercisesActivity");
            Application.AppMediaPlayer.PlaySound(MediaPlayer.FindSolution);
            Score = 0;
            InitGame();
        }

        /// <summary>
        /// After the page is left, the formula is recentered and regenerated while hidden;
        /// OnNavigatedTo still generates a fresh one on the next visit.
        /// </summary>
        public override void OnNavigatedFromCompleted()
        {
            base.OnNavigatedFromCompleted();
            FormulaSet.FormulaResetPosition(FindSolution.FormulaSet.FormulaPosition.Center, true);
            FormulaSet.UpdateFormula(GenerateAdvancedAnswer(), FindSolution.FormulaSet.FormulaPosition.Center);
        }

        protected override void InitGame()
        {
            FormulaSet.UpdateFormula(GenerateAdvancedAnswer(), FindSolution.FormulaSet.FormulaPosition.Center);
            UpdateAnswers();
        }

        protected override void ShowSettings()
        {
            AdvancedExerciseSettings.OpenSettings(InitGame);
            PopUps.Add(AdvancedExerciseSettings);
        }
    }
}

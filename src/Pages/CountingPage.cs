/*
 * Runs the counting exercise. Each visit resets the score, generates an answer, refreshes the
 * choices and lays CorrectAnswer flowers in a row across the screen. The settings popup gets
 * InitGame as its callback to start a new round.
 */
using Assets.Scripts.Pages.FindSolution;
using Assets.Scripts.Pages.Settings;
using UnityEngine;

namespace Assets.Scripts.Pages
{
    public class CountingPage : FindSolutionBase
    {
        #region Settings

        public GameObject FlowerPrefab;
        public CountingSettings CountingSettings;

        private readonly string[] _flowersSpritesNames = new[] {"Sunflower", "Romashka", "Tulip"};
        /// <summary>
        /// Index into _flowersSpritesNames; 2 selects the third name.
        /// </summary>
        private int _currentFlowerSprite = 2;

        #endregion

        #region UnityCallbacks

        protected override void Start()
        {
            base.Start();
            SetNumbersEvents();
        }

        #endregion

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            FlurryAgent.Instance.logEvent("CountingActivity");
            Application.AppMediaPlayer.PlaySound(MediaPlayer.CountFlowers);
            Score = 0;
            InitGame();
        }

        protected override void InitGame()
        {
            GenerateCountingAnswer();
            UpdateAnswers();
            PlaceItemsInLine();
        }

        private void PlaceItemsInLine()
        {
            ClearItems();
            // Splits the screen width into CorrectAnswer + 1 parts, so a 1200-pixel screen with 5
            // flowers gives 200 pixels per part. The 1f keeps the division in floating point.
            float partWidth = Screen.width/(CorrectAnswer + 1f);
            AddItems(CorrectAnswer, FlowerPrefab, partWidth, true);
            int i = 0;
            foreach (Transform item in Items)
            {
                FlowerController flowerController = item.GetComponent<FlowerController>();
                // Flower indices are 1-based, in Items order.
                flowerController.Index = i + 1;
                flowerController.FlowerSprite.spriteName = _flowersSpritesNames[_currentFlowerSprite];
                i++;
            }
        }

        protected override void ShowSettings()
        {
            CountingSettings.OpenSettings(InitGame);
            PopUps.Add(CountingSettings);
        }
    }
}

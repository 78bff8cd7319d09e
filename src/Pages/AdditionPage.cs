/*
 * Runs the addition exercise. Each visit resets the score and calls InitGame, which puts an
 * addition formula at the highest position, refreshes the answer choices and places FormulaPart1
 * apples and FormulaPart2 pears on the tree. The settings popup gets InitGame as its callback to
 * start a new round.
 */
using Assets.Scripts.Pages.Settings;
using UnityEngine;
using Color = UnityEngine.Color;

namespace Assets.Scripts.Pages
{
    public class AdditionPage : FindSolutionBase
    {
        public GameObject miniAppleGO;
        public GameObject miniPearGO;

        /// <summary>
        /// Color converts implicitly to Color32, giving opaque white.
        /// </summary>
        private readonly Color32 WhiteColor32 = Color.white;

        private Vector3 _itemsScale = Vector3.one;

        public AdditionSettings AdditionSettings;

        protected override void Start()
        {
            base.Start();
            SetNumbersEvents();
            FormulaSet.SetFormulaColor(WhiteColor32);
            FormulaSet.FormulaResetPosition(FindSolution.FormulaSet.FormulaPosition.Highest, true);
        }

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            FlurryAgent.Instance.logEvent("AdditionActivity");
            Application.AppMediaPlayer.PlaySound(MediaPlayer.AddApples);
            Score = 0;
            InitGame();
        }

        protected override void InitGame()
        {
            FormulaSet.UpdateFormula(GenerateAdditionAnswer(), FindSolution.FormulaSet.FormulaPosition.Highest);
            UpdateAnswers();
            PlaceItemsOnTree();
        }

        /// <summary>
        /// Each fruit takes a random slot and that slot is removed, so no two fruits share a
        /// position. There are ten slots for each fruit: the apple slots all have negative x, and
        /// the pear slots lie mostly to the right.
        /// </summary>
        private void PlaceItemsOnTree()
        {
            ClearItems();

            var applePlaceholders = new System.Collections.Generic.List<Vector2>
            {
                new Vector2(-879, 42),
                new Vector2(-777, 207),
                new Vector2(-621, 404),
                new Vector2(-322, 379),
                new Vector2(-214, 251),
                new Vector2(-205, 17),
                new Vector2(-566, 232),
                new Vector2(-380, 182),
                new Vector2(-672, 61),
                new Vector2(-397,-1),
            };

            var pearPlaceholders = new System.Collections.Generic.List<Vector2>
            {
                new Vector2(-16, -26),
                new Vector2(128, 61),
                new Vector2(221, 298),
                new Vector2(407, 379),
                new Vector2(506, 168),
                new Vector2(661, 189),
                new Vector2(760, 42),
                new Vector2(898, -7),
                new Vector2(534, -47),
                new Vector2(255, -26),
            };

            // Items[i] is meant to be the transform just added, which holds when Items starts
            // empty.
            for (int i = 0; i < FormulaPart1; i++)
            {
                var go = Instantiate(miniAppleGO) as GameObject;
                if (go != null)
                {
                    Items.Add(go.transform);
                    Items[i].parent = ItemsParent;
                    Items[i].localScale = _itemsScale;
                    var rndNum = Random.Range(0, applePlaceholders.Count);
                    Items[i].localPosition = applePlaceholders[rndNum];
                    applePlaceholders.RemoveAt(rndNum);
                }
            }

            // Pears continue the Items indices after the apples; with FormulaPart1 3 and
            // FormulaPart2 4 they fill Items[3] to Items[6]. Once all ten pear slots are used, the
            // remaining iterations add nothing.
            for (var i = FormulaPart1; i < FormulaPart1 + FormulaPart2; i++)
            {
                if (pearPlaceholders.Count > 0)
                {
                    var go = Instantiate(miniPearGO) as GameObject;
                    if (go != null)
                    {
                        Items.Add(go.transform);
                        Items[i].parent = ItemsParent;
                        Items[i].localScale = _itemsScale;
                        var rndNum = Random.Range(0, pearPlaceholders.Count);
                        Items[i].localPosition = pearPlaceholders[rndNum];
                        pearPlaceholders.RemoveAt(rndNum);
                    }
                }
            }
        }

        protected override void ShowSettings()
        {
            AdditionSettings.OpenSettings(InitGame);
            PopUps.Add(AdditionSettings);
        }
    }
}

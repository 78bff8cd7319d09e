/*
 * Builds the max/min comparison settings bar: a title that navigates back, a number-range radio
 * group, a balloon label with a three-button balloon count picker, and a done button. The range
 * group and the _enumCountBalloons field hold the choices while the bar is open. Only the done
 * handler copies both into the stored options, logs an event named for the game type, navigates
 * back and runs the optional callback.
 */
using Assets.FenvilorLib.Unity3D.Application;
using System;

namespace Assets.Scripts.Pages.Settings
{
    public class FindMaxMinSettings : SettingsBar
    {
        public UnityEngine.GameObject TripleButtonSimplePrefab;

        /// <summary>
        /// Balloon count picked on the triple buttons; seeded from the stored option in
        /// AddTripleButtons and saved only when done is clicked.
        /// </summary>
        EnumCountBalloons _enumCountBalloons;

        public void OpenSettings(FindMaxMinPage.GameType gameType, Action doneAction)
        {
            gameObject.SetActive(true);
            var title = SettingsHelper.AddControl<TitleButton>();
            title.Localizer.Init(title.Label, Localizer.Category.Numbers);
            title.UIButtonSimple.Click += (a, b) => ApplicationBase.NavigationController.GoBack();
            var rangeRadioButtonGroup = SettingsHelper.AddControl<RadioButtonGroup>();
            rangeRadioButtonGroup.InitValue(Application.AppOptions.CompareRange);
            rangeRadioButtonGroup.RadiobuttonsLabels = new System.Collections.Generic.Dictionary<IComparable, string>
                           {
                               {EnumCompareRange.From1To10, "1 - 10"},
                               {EnumCompareRange.From1To20, "1 - 20"},
                               {EnumCompareRange.From1To50, "1 - 50"},
                               {EnumCompareRange.From1To99, "1 - 99"}
                           };

            var label = SettingsHelper.AddControl<SettingsLabel>();
            label.Localizer.Init(label.Label, Localizer.Category.Balloons);

            AddTripleButtons();

            var donebutton = SettingsHelper.AddControl<DoneButton>();
            donebutton.UIButtonSimple.Click += (a, b) =>
                {
                    if (!IsAnimate)
                    {
                        Application.AppOptions.CompareRange = (EnumCompareRange)(int)rangeRadioButtonGroup.Value;
                        Application.AppOptions.CountBalloons = _enumCountBalloons;
                        // For GameType.Max the event is
                        // changed_preferences_in_ChooseMaxNumberActivity; any other game type logs
                        // the ChooseMinNumberActivity name.
                        FlurryAgent.Instance.logEvent("changed_preferences_in_" + ((gameType == FindMaxMinPage.GameType.Max) ? "ChooseMaxNumberActivity"  : "ChooseMinNumberActivity"));
                        ApplicationBase.NavigationController.GoBack();

                        if (doneAction != null)
                            doneAction();
                    }
                };

            OpenBar();
        }

        void AddTripleButtons()
        {
            // The triple button prefab is registered for its type before AddControl creates one;
            // Dictionary.Add throws if that type is already registered.
            SettingsHelper._prefabsDictionary.Add(typeof(SettingsTripleButtonSimple), TripleButtonSimplePrefab);

            var tripleButton = SettingsHelper.AddControl<SettingsTripleButtonSimple>();

            _enumCountBalloons = Application.AppOptions.CountBalloons;

            tripleButton.CheckTripleButton(_enumCountBalloons);

            // Buttons 0, 1 and 2 select 2, 3 and 4 balloons; each click stores the choice and
            // calls CheckTripleButton again to show it.
            tripleButton.ButtonSimple[0].Click += (a, b) =>
            {
                _enumCountBalloons = EnumCountBalloons.Balloons2;
                tripleButton.CheckTripleButton(_enumCountBalloons);
            };
            tripleButton.ButtonSimple[1].Click += (a, b) =>
            {
                _enumCountBalloons = EnumCountBalloons.Balloons3;
                tripleButton.CheckTripleButton(_enumCountBalloons);
            };

            tripleButton.ButtonSimple[2].Click += (a, b) =>
            {
                _enumCountBalloons = EnumCountBalloons.Balloons4;
                tripleButton.CheckTripleButton(_enumCountBalloons);
            };
        }
    }
}

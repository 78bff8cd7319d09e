/*
 * Builds and opens the settings bar for the addition range. It adds a title that goes back, a
 * radio group set to the current range with labels 0 - 5 and 0 - 10, and a done button. Done saves
 * the selection, logs the change, navigates back and then runs the caller's callback; it does
 * nothing while the bar is animating.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.Scripts.Localizer;

namespace Assets.Scripts.Pages.Settings
{
    public class AdditionSettings : SettingsBar
    {
        public void OpenSettings(Action doneAction)
        {
            gameObject.SetActive(true);
            var title = SettingsHelper.AddControl<TitleButton>();
            title.Localizer.Init(title.Label, Category.Numbers);
            title.UIButtonSimple.Click += (a, b) => ApplicationBase.NavigationController.GoBack();

            var radioButtonGroup = SettingsHelper.AddControl<RadioButtonGroup>();
            // The group starts on the currently saved range.
            radioButtonGroup.InitValue(Application.AppOptions.AdditionRange);
            radioButtonGroup.RadiobuttonsLabels = new Dictionary<IComparable, string>
                                            {
                                                {EnumAdditionRange.From0To5, "0 - 5"},
                                                {EnumAdditionRange.From0To10, "0 - 10"},
                                            };

            var doneButton = SettingsHelper.AddControl<DoneButton>();
            doneButton.UIButtonSimple.Click +=
                (a, b) =>
                    {
                        // Taps during the bar animation are ignored, so the choice is not saved
                        // and the callback does not run.
                        if (IsAnimate)
                        {
                            return;
                        }
                        FlurryAgent.Instance.logEvent("changed_preferences_in_AdditionActivity");
                        // The selection is saved to the options before the callback runs, so the
                        // callback sees the new range.
                        Application.AppOptions.AdditionRange = (EnumAdditionRange)radioButtonGroup.Value;
                        ApplicationBase.NavigationController.GoBack();
                        if (doneAction != null)
                        {
                            doneAction();
                        }
                    };
            // Opened only after every control has been added.
            OpenBar();
        }
    }
}

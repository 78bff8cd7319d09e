/*
 * Builds the counting range settings bar with a title that navigates back, a radio group seeded
 * from the stored counting range, and a done button, then opens it. The done handler is ignored
 * while the bar animates; otherwise it saves the selected range, logs an event, navigates back and
 * runs the optional callback.
 */
using Assets.FenvilorLib.Unity3D.Application;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Pages.Settings
{
    public class CountingSettings : SettingsBar
    {
        public void OpenSettings(Action doneAction)
        {
            gameObject.SetActive(true);
            var title = SettingsHelper.AddControl<TitleButton>();
            title.Localizer.Init(title.Label, Localizer.Category.Numbers);
            title.UIButtonSimple.Click += (a, b) => ApplicationBase.NavigationController.GoBack();

            var countningRadioButtonGroup = SettingsHelper.AddControl<RadioButtonGroup>();
            countningRadioButtonGroup.InitValue(Application.AppOptions.CountningRange);
            countningRadioButtonGroup.RadiobuttonsLabels = new Dictionary<IComparable, string>
                {
                    {EnumCountingRange.From1To5, "1 - 5"},
                    {EnumCountingRange.From5To10, "5 - 10"},
                    {EnumCountingRange.From1To10, "1 - 10"}
                };

            var donedonebutton = SettingsHelper.AddControl<DoneButton>();
            donedonebutton.UIButtonSimple.Click += (a, b) =>
                {
                    if (!IsAnimate)
                    {
                        FlurryAgent.Instance.logEvent("changed_preferences_in_CountingActivity");
                        // The option property is spelled CountningRange; the group's boxed enum
                        // Value is unboxed to int and cast back to EnumCountingRange.
                        Application.AppOptions.CountningRange = (EnumCountingRange)(int)countningRadioButtonGroup.Value;
                        ApplicationBase.NavigationController.GoBack();

                        // doneAction may be null; the callback runs after the back navigation.
                        if (doneAction != null)
                            doneAction();
                    }
                };

            OpenBar();
        }
    }
}

/*
 * Builds the numbers range settings bar with a title that navigates back, a radio group seeded
 * from the stored range, and a done button, then opens it.
 */
using Assets.FenvilorLib.Unity3D.Application;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Pages.Settings
{
    public class NumbersSettings : SettingsBar
    {
        public void OpenSettings(Action doneAction)
        {
            gameObject.SetActive(true);

            var title = SettingsHelper.AddControl<TitleButton>();
            title.Localizer.Init(title.Label, Localizer.Category.Numbers);
            title.UIButtonSimple.Click += (a, b) => ApplicationBase.NavigationController.GoBack();

            var rangeRadioButtonGroup = SettingsHelper.AddControl<RadioButtonGroup>();
            rangeRadioButtonGroup.InitValue(Application.AppOptions.NumbersRange);
            rangeRadioButtonGroup.RadiobuttonsLabels = new Dictionary<IComparable, string>
                {
                    {EnumNumbersRange.From1To10, "1 - 10"},
                    {EnumNumbersRange.From11To20, "11 - 20"},
                    {EnumNumbersRange.From1To20, "1 - 20"}
                };

            var donebutton = SettingsHelper.AddControl<DoneButton>();
            donebutton.UIButtonSimple.Click += (a, b) =>
            {
                // While the bar animates, done clicks do nothing. Otherwise the chosen range is
                // saved, the event is logged, navigation goes back and the optional callback runs,
                // in that order.
                if (!IsAnimate)
                {
                    // Value holds the boxed enum member, which is unboxed to int and cast to
                    // EnumNumbersRange.
                    Application.AppOptions.NumbersRange = (EnumNumbersRange)(int)rangeRadioButtonGroup.Value;

                    FlurryAgent.Instance.logEvent("changed_preferences_in_NumbersActivity");
                    ApplicationBase.NavigationController.GoBack();

                    if (doneAction != null)
                        doneAction();
                }
            };

            OpenBar();
        }
    }
}

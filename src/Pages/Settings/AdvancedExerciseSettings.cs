/*
 * Builds the advanced exercise range settings bar: a title whose click navigates back, a radio
 * group seeded from the stored range, and a done button, after which the bar is opened. Only the
 * done handler writes the chosen range back to the options, so leaving through the title keeps the
 * old value.
 */
using Assets.FenvilorLib.Unity3D.Application;
using System;

namespace Assets.Scripts.Pages.Settings
{
    public class AdvancedExerciseSettings : SettingsBar
    {
        public void OpenSettings(Action doneAction)
        {
            gameObject.SetActive(true);
            var title = SettingsHelper.AddControl<TitleButton>();
            title.Localizer.Init(title.Label, Assets.Scripts.Localizer.Category.Numbers);
            title.UIButtonSimple.Click += (a, b) => ApplicationBase.NavigationController.GoBack();

            var rangeRadioButtonGroup = SettingsHelper.AddControl<RadioButtonGroup>();
            rangeRadioButtonGroup.InitValue(Application.AppOptions.AdvancedExerciseRange);
            // Labels are assigned after AddControl but still take effect, because the group reads
            // them in its Unity Start callback, which runs later.
            rangeRadioButtonGroup.RadiobuttonsLabels = new System.Collections.Generic.Dictionary<IComparable, string>
                {
                    {EnumAdvancedExerciseRange.From0To5, "0 - 5"},
                    {EnumAdvancedExerciseRange.From0To10, "0 - 10"},
                    {EnumAdvancedExerciseRange.From0To15, "0 - 15"},
                    {EnumAdvancedExerciseRange.From0To20, "0 - 20"},
                    {EnumAdvancedExerciseRange.From0To50, "0 - 50"},
                    {EnumAdvancedExerciseRange.From0To100, "0 - 100"},
                };

            var donebutton = SettingsHelper.AddControl<DoneButton>();
            donebutton.UIButtonSimple.Click += (a, b) =>
            {
                if (!IsAnimate)
                {
                    FlurryAgent.Instance.logEvent("changed_preferences_in_AdvancedExcerciseActivity");
                    // Value holds the boxed enum member picked in the group; it is unboxed to int,
                    // then cast to the range enum.
                    Application.AppOptions.AdvancedExerciseRange = (EnumAdvancedExerciseRange)(int)rangeRadioButtonGroup.Value;
                    ApplicationBase.NavigationController.GoBack();

                    if (doneAction != null)
                        doneAction();
                }
            };

            OpenBar();
        }
    }
}

/*
 * Builds the find-match board size settings bar: a title that navigates back, a radio group seeded
 * from the stored size with labels such as "4 X 3", and a done button, then opens the bar. Clicks
 * on done are ignored while IsAnimate is true; otherwise the chosen size is saved before the event
 * is logged and navigation goes back.
 */
using Assets.FenvilorLib.Unity3D.Application;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Pages.Settings
{
    public class FindMatchSettings : SettingsBar
    {
        public void OpenSettings(Action doneAction)
        {
            gameObject.SetActive(true);
            var title = SettingsHelper.AddControl<TitleButton>();
            title.Localizer.Init(title.Label, Localizer.Category.Size);
            title.UIButtonSimple.Click += (a, b) => ApplicationBase.NavigationController.GoBack();
            var rangeRadioButtonGroup = SettingsHelper.AddControl<RadioButtonGroup>();
            // The group is seeded with the stored size; it later builds one toggle for each
            // EnumFindMatchSize member and uses these strings as labels.
            rangeRadioButtonGroup.InitValue(Application.AppOptions.FindMatchSize);
            rangeRadioButtonGroup.RadiobuttonsLabels = new Dictionary<IComparable, string>
                {
                    {EnumFindMatchSize.Size3X2, "3 X 2"},
                    {EnumFindMatchSize.Size4X2, "4 X 2"},
                    {EnumFindMatchSize.Size4X3, "4 X 3"},
                    {EnumFindMatchSize.Size4X4, "4 X 4"},
                    {EnumFindMatchSize.Size5X4, "5 X 4"},
                };
            
            var donebutton = SettingsHelper.AddControl<DoneButton>();
            donebutton.UIButtonSimple.Click += (a, b) =>
                {
                    if (!IsAnimate)
                    {
                        Application.AppOptions.FindMatchSize = (EnumFindMatchSize)(int)rangeRadioButtonGroup.Value;
                        FlurryAgent.Instance.logEvent("changed_preferences_in_MemoryActivity");
                        ApplicationBase.NavigationController.GoBack();

                        if (doneAction != null)
                            doneAction();
                    }
                };

            OpenBar();
        }
    }
}

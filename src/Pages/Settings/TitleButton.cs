using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Settings;
using Assets.Scripts.Localizer;

namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Title of a settings bar; holds no value, tapping it closes the bar.
    /// </summary>
    public class TitleButton : SettingsControlBase<object>
    {
        public SettingsLocalizer Localizer;
        public UILabel Label;
        public UIButtonSimple UIButtonSimple;
    }
}

using Assets.FenvilorLib.Unity3D.Settings;
using Assets.Scripts.Localizer;

namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Caption between the controls of a settings bar; holds no value.
    /// </summary>
    public class SettingsLabel : SettingsControlBase<object>
    {
        public SettingsLocalizer Localizer;
        public UILabel Label;
    }
}

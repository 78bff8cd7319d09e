/*
 * Settings control exposing the sprite and button that settings bars hook their done handlers to.
 */
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Settings;

namespace Assets.Scripts.Pages.Settings
{
    class DoneButton : SettingsControlBase<object>
    {
        public UISprite Sprite;
        public UIButtonSimple UIButtonSimple;
    }
}

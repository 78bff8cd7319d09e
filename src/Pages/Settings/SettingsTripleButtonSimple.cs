using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Settings;
using UnityEngine;

namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Three buttons for 2, 3 and 4 balloons; the chosen one is drawn white, the others grey.
    /// </summary>
    public class SettingsTripleButtonSimple : SettingsControlBase<object>
    {
        public UIButtonSimple[] ButtonSimple;

        /// <summary>
        /// Button i stands for i + 2 balloons.
        /// </summary>
        public void CheckTripleButton(EnumCountBalloons count)
        {
            for (var i = 0; i < ButtonSimple.Length; i++)
            {
                var checkedButton = (int)count == i + (int)EnumCountBalloons.Balloons2;
                ButtonSimple[i].GetComponent<UISprite>().color = checkedButton ? Color.white : Color.gray;
            }
        }
    }
}

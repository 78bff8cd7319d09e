/*
 * Shows a full-screen pop-up: on Awake its background sprite is sized to the screen, and its buy
 * button is wired to a handler that starts the full-version purchase, navigates back and destroys
 * the pop-up object.
 */
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.FullVersionHelper;
using Assets.FenvilorLib.Unity3D.Pages;
using System;
using UnityEngine;

namespace Assets.Scripts.Pages.Settings
{
    public class BuyFullPopUp : MonoBehaviour
    {
        public UIButtonLockable ButtonBuyFull;
        public UISprite BackgroundPage;

        void Awake()
        {
            ButtonBuyFull.Click += BuyFullVersion;

            BackgroundPage.width = Screen.width;
            BackgroundPage.height = Screen.height;
        }

        private void BuyFullVersion(object sender, EventArgs eventArgs)
        {
            ApplicationBase.FullVersionHelper.Buy(false, FullVersionHelperBase.PageForAioPopup.CurrentPage);
            ApplicationBase.NavigationController.GoBack();
            Destroy(gameObject);
        }
    }
}

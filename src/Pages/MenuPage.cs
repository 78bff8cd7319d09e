/*
 * Main menu page. On start it adjusts its buttons to the application flags: More Games is hidden
 * when external links are off, Buy Full Version is hidden in the full version, and the Play button
 * is centred when both are hidden. Every time it is enabled it shows the selected numbers language
 * on the languages button. The visible buttons reset all button tints to white before opening the
 * store search or the purchase flow.
 */
using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using UnityEngine;

namespace Assets.Scripts.Pages
{
    public class MenuPage : PageBase
    {
        /// <summary>
        /// Y position that centres Play when it is the only main button left.
        /// </summary>
        private const int ButtonPlaySingleOffset = -48;
        private const string FenviLorMarketPage = "market://search?q=pub:Fenvilor";

        public Transform ButtonPlay;
        public GameObject ButtonMoreGames;
        public GameObject ButtonBuyFullVersion;
        public UISprite ButtonLanguages;
        public UISprite ButtonPlaySprite;
        public UISprite ButtonMoreGamesSprite;
        public UISprite ButtonBuyFullVersionSprite;

        private void OnEnable()
        {
            // The options may not exist yet on the first enable, so the sprite update is skipped
            // then.
            if (Application.AppOptions != null)
            {
                
                // The sprite name is the language option value itself.
                ButtonLanguages.spriteName = Application.AppOptions.NumbersLanguage;
            }
        }

        protected override void Start()
        {
            if (ApplicationBase.Current != null)
            {
                // Click handlers are added only to buttons that stay visible.
                if (!ApplicationBase.Current.ShowExternalLinks)
                {
                    ButtonMoreGames.SetActive(false);
                }
                else
                {
                    ButtonMoreGames.GetComponent<UIButtonLockable>().Click += ShowMoreGames;
                }

                if (ApplicationBase.Current.IsFullVersion)
                {
                    ButtonBuyFullVersion.SetActive(false);
                }
                else
                {
                    ButtonBuyFullVersion.GetComponent<UIButtonLockable>().Click += BuyFullVersion;
                }

                // Both other buttons are hidden in this case, so Play moves to the centre.
                if (ApplicationBase.Current.IsFullVersion && !ApplicationBase.Current.ShowExternalLinks)
                {
                    ButtonPlay.localPosition = new Vector2(0, ButtonPlaySingleOffset);   // Center
                }
            }
            // The button setup runs before the base Start.
            base.Start();
        }

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            FlurryAgent.Instance.logEvent("MainActivity");
        }

        private void ShowMoreGames(object sender, EventArgs args)
        {
            ResetButtonsColors();
            // Opens a market: scheme search link, handled by the device's app store.
            UnityEngine.Application.OpenURL(FenviLorMarketPage);
        }

        private void BuyFullVersion(object sender, EventArgs args)
        {
            ResetButtonsColors();
            ApplicationBase.FullVersionHelper.Buy(false, Assets.FenvilorLib.Unity3D.FullVersionHelper.FullVersionHelperBase.PageForAioPopup.CurrentPage);
        }

        private void ResetButtonsColors()
        {
            // Sets the tint of all three main buttons back to white.
            ButtonBuyFullVersionSprite.color = Color.white;
            ButtonMoreGamesSprite.color = Color.white;
            ButtonPlaySprite.color = Color.white;
        }
    }
}

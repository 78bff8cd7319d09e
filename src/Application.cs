/*
 * Boots the app. Awake makes this object the current application, creates the shared options
 * provider, applies the Russian-language overrides and, for the two leapfrog builds, makes
 * GameMenu the start page, all before base.Awake runs. Start then builds the static media player
 * from SoundsPath and selects the numbers voice folder. AppMediaPlayer and AppOptions are static,
 * so pages reach them through the class name once Awake and Start have run. ReloadNumbersSounds
 * does nothing until Start has created the player.
 */
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.FullVersionHelper;
using Assets.Scripts.Pages.Settings;
using UnityEngine;
using System.Linq;
using Popup = Assets.FenvilorLib.Unity3D.Popup;
using PromoCode = Assets.FenvilorLib.Unity3D.PromoCode;
using CheckForFull = Assets.FenvilorLib.Unity3D.CheckForFull;

namespace Assets.Scripts
{
    public class Application : Assets.FenvilorLib.Unity3D.Application.ApplicationBase
    {
        public static MediaPlayer AppMediaPlayer;
        public static OptionsProvider AppOptions;
        public GameObject GameMenu;
        public string SoundsPath = "Default";
        public string ChildlockLanguage = "Default";

        /// <summary>
        /// True only for the build names leapfrogFull and leapfrogFree; any other BuildName gives
        /// false.
        /// </summary>
        public bool LeapFrog
        {
            get
            {
                return BuildName == "leapfrogFull" || BuildName == "leapfrogFree";
            }
        }

        protected override void Awake()
        {
            // Current must be set first because SettingLocalize writes its flags through
            // ApplicationBase.Current.
            Current = this;
            AppOptions = new OptionsProvider();
            Options = AppOptions;
            // Options was just set to AppOptions, so notifications get the same provider instance.
            Popup.NotificationBase.Options = Application.Options;
            FullVersionHelper = new FullVersionHelperBase();
            SettingLocalize();

            if (LeapFrog)
            {
                StartPage = GameMenu;
            }

            base.Awake();
        }

        protected override void Start()
        {
            base.Start();
            AppMediaPlayer = new MediaPlayer(gameObject, SoundsPath);
            CheckNumbersLanguage();
            ReloadNumbersSounds(AppOptions.NumbersLanguage);
        }

        /// <summary>
        /// A stored value containing Sounds is reset to DefaultValue, and DefaultValue is then
        /// replaced by SoundsPath in the same call. For example, DefaultValue with SoundsPath left
        /// at Default ends as Default.
        /// </summary>
        private void CheckNumbersLanguage()
        {
            if (AppOptions.NumbersLanguage.Contains("Sounds"))
            {
                AppOptions.NumbersLanguage = "DefaultValue";
            }
            if (AppOptions.NumbersLanguage == "DefaultValue")
            {
                AppOptions.NumbersLanguage = SoundsPath;
            }
        }

        /// <summary>
        /// Calls Finalize on the current player and stores the new language. It then sets
        /// NumbersSoundPath from the first SoundsPathes entry whose Value equals that language,
        /// read back through the entry's Key. First throws if no entry matches.
        /// </summary>
        public void ReloadNumbersSounds(string language)
        {
           if (AppMediaPlayer != null)
            {
                AppMediaPlayer.Finalize();
                AppOptions.NumbersLanguage = language;
                AppMediaPlayer.NumbersSoundPath = AppOptions.SoundsPathes[AppOptions.SoundsPathes.First(x => x.Value == AppOptions.NumbersLanguage).Key];
            }
        }

        /// <summary>
        /// Requires an AppLocalizer on this GameObject. Acts only when the localizer is not in its
        /// default state and resolves to Russian. In that case it turns off the promotion, news,
        /// rating, credit and all-in-one prompts and replaces the activation and full-version
        /// dialog texts.
        /// </summary>
        void SettingLocalize()
        {
            Localizer.AppLocalizer localizer = GetComponent<Localizer.AppLocalizer>();
            if (!localizer.IsDefaultValues() && localizer.GetCurrentLanguage() == SystemLanguage.Russian)
            {
                ApplicationBase.Current.ShowPromotion = false;
                ApplicationBase.Current.NewsNotify = false;
                ApplicationBase.Current.RateAppNotify = false;
                ApplicationBase.Current.ShowCreditMessage = false;
                ApplicationBase.Current.ShowGetFullVersionAllInOnePopup = false;
                ApplicationBase.Current.ChechAllInOneSubscription = false;

                PromoCode.ActivationHelper.Title = "Пожалуйста, активируйте приложение";
                PromoCode.ActivationHelper.Message = "Код активации";
                PromoCode.ActivationHelper.OkText = "Активировать";
                PromoCode.ActivationHelper.InvalidTitle = "Неверный код активации";
                PromoCode.ActivationHelper.InvalidMessage = "Неверный код активации";
                PromoCode.ActivationHelper.ExpiredTitle = "Код активации просрочен";
                PromoCode.ActivationHelper.ExpiredMessage = "Код активации просрочен";
                PromoCode.ActivationHelper.CorrectTitle = "Успешно активировано!";
                PromoCode.ActivationHelper.CorrectMessage = "Успешно активировано!";
                CheckForFull.CheckForFullHelper.TitleText = "Внимание";
                CheckForFull.CheckForFullHelper.MessageText = "Вы уверены, что хотите открыть Демо версию, вместо Полной версии?";
                CheckForFull.CheckForFullHelper.OkText = "Ой, я хотел открыть Полную версию";
                CheckForFull.CheckForFullHelper.CanselText = "Да";
            } 
        }
    }
}

// Replaces the maker's framework: application base class (stand-in written for this project).
using Assets.FenvilorLib.Unity3D.FullVersionHelper;
using Assets.FenvilorLib.Unity3D.LocalStorage;
using Assets.FenvilorLib.Unity3D.Pages;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Application
{
    public class ApplicationBase : MonoBehaviour
    {
        public static ApplicationBase Current;
        public static OptionsProviderBase Options;
        public static FullVersionHelperBase FullVersionHelper;
        public static NavigationController NavigationController;

        public string BuildName;
        public GameObject StartPage;
        public bool ShowExternalLinks;
        public bool ShowPromotion = true;
        public bool NewsNotify = true;
        public bool RateAppNotify = true;
        public bool ShowCreditMessage = true;
        public bool ShowGetFullVersionAllInOnePopup = true;
        public bool ChechAllInOneSubscription = true;

        public bool IsFullVersion
        {
            get { return FullVersionHelper != null && FullVersionHelper.IsFullVersion; }
        }

        /// <summary>
        /// Sets up navigation and shows the start page (the scene keeps every page inactive at first).
        /// </summary>
        protected virtual void Awake()
        {
            NavigationController = new NavigationController();
            NavigationController.Navigate(StartPage.GetComponent<PageBase>());
        }

        protected virtual void Start()
        {
        }
    }
}

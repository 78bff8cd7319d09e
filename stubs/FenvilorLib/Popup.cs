// Replaces the maker's framework: popups and prompt texts (stand-in written for this project).
using Assets.FenvilorLib.Unity3D.LocalStorage;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Popup
{
    /// <summary>A popup a page's PopUps holds; GoBack closes it.</summary>
    public abstract class PopUpBase : MonoBehaviour
    {
        public abstract void Close();
    }

    public static class NotificationBase
    {
        public static OptionsProviderBase Options;
    }
}

namespace Assets.FenvilorLib.Unity3D.PromoCode
{
    public static class ActivationHelper
    {
        public static string Title, Message, OkText, InvalidTitle, InvalidMessage, ExpiredTitle, ExpiredMessage, CorrectTitle, CorrectMessage;
    }
}

namespace Assets.FenvilorLib.Unity3D.CheckForFull
{
    public static class CheckForFullHelper
    {
        public static string TitleText, MessageText, OkText, CanselText;
    }
}

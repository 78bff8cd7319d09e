/*
 * Resolves the app language either from the device or from a language name picked in the
 * Inspector, and reports when the selection is still Default.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Assets.Scripts.Localizer
{
    public class AppLocalizer : MonoBehaviour
    {
        [HideInInspector]
        public string SelectedLanguage;

        [HideInInspector]
        public List<SystemLanguage> SupportedLanguages = new List<SystemLanguage>();

        public bool SystemLanguage = true;
        public static string DefaultLocalizationName = "Default";

        public SystemLanguage GetCurrentLanguage()
        {
            if (SystemLanguage)
            {
                return UnityEngine.Application.systemLanguage;
            }
            else
            {
                // Enum.Parse throws for a name that is not a SystemLanguage member, such as
                // Default, so callers check IsDefaultValues first.
                return (SystemLanguage) Enum.Parse(typeof (SystemLanguage), SelectedLanguage);
            }
        }

        public bool IsDefaultValues()
        {
            return !SystemLanguage && SelectedLanguage == DefaultLocalizationName;
        }
    }
}

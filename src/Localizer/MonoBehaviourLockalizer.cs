/*
 * When enabled, picks a value for the current language and writes it through reflection into the
 * public field TargetField of TargetMonoBehaviour. LanguageObjectPair and LocalizationValues work
 * as parallel lists. DefaultValue is used when no localizer is found, when the localizer is still
 * at its defaults, or when the language is not listed.
 */
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Application;
using UnityEngine;

namespace Assets.Scripts.Localizer
{
    public class MonoBehaviourLockalizer : MonoBehaviour
    {
        #region Settings

        public AppLocalizer AppLocalizer;
        public SerializableValue DefaultValue;
        public System.Type FieldType;
        public string TargetField;
        public MonoBehaviour TargetMonoBehaviour;
        public List<SystemLanguage> LanguageObjectPair = new List<SystemLanguage>();

        [HideInInspector]
        [SerializeField]
        public List<SerializableValue> LocalizationValues = new List<SerializableValue>();

        #endregion

        #region UnityCallbacks

        void OnEnable()
        {
            if (AppLocalizer == null)
            {
                // Falls back to the AppLocalizer on the current application's GameObject.
                AppLocalizer = ApplicationBase.Current.gameObject.GetComponent<AppLocalizer>();
            }

            if (TargetMonoBehaviour == null || string.IsNullOrEmpty(TargetField))
            {
                Debug.LogError("MonoBehaviourLockalizer: set TargetMonoBehaviour and TargetField.");
                return;
            }

            SetObject(GetObject());
        }

        #endregion

        public SerializableValue GetObject()
        {
            if (AppLocalizer == null || AppLocalizer.IsDefaultValues())
            {
                return DefaultValue;
            } 
            var currentLanguage = AppLocalizer.GetCurrentLanguage();
            if (!LanguageObjectPair.Contains(currentLanguage))
            {
                return DefaultValue;
            }
            // For LanguageObjectPair [English, German] and current language German, this returns
            // LocalizationValues[1], so both lists must keep the same length and order.
            return LocalizationValues[LanguageObjectPair.IndexOf(currentLanguage)];
        }

        void SetObject(SerializableValue obj)
        {
            // GetField finds only a public field with exactly this name and returns null if there
            // is none; the boxed value must be assignable to the field's type.
            TargetMonoBehaviour.GetType().GetField(TargetField).SetValue(TargetMonoBehaviour , obj.Value());
        }
    }
}

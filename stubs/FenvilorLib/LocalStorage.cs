// Replaces the maker's framework: options kept in PlayerPrefs (stand-in written for this project).
using System;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.LocalStorage
{
    public class OptionsProviderBase
    {
        /// <summary>A string default reads a stored string; any other default a stored int, returned boxed as int.</summary>
        protected object GetValueOrDefault(string key, object defaultValue)
        {
            if (defaultValue is string)
                return PlayerPrefs.GetString(key, (string)defaultValue);
            return PlayerPrefs.GetInt(key, Convert.ToInt32(defaultValue));
        }

        protected void Save(string key, object value)
        {
            if (value is string)
                PlayerPrefs.SetString(key, (string)value);
            else
                PlayerPrefs.SetInt(key, Convert.ToInt32(value));
            PlayerPrefs.Save();
        }
    }
}

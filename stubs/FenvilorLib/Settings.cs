// Replaces the maker's framework: settings controls and their helper (stand-in written for this project).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Settings
{
    public class SettingsControlBase<T> : MonoBehaviour
    {
        public T Value;

        public virtual void InitValue(T value)
        {
            Value = value;
        }
    }

    public class SettingsHelper
    {
        public Dictionary<Type, GameObject> _prefabsDictionary = new Dictionary<Type, GameObject>();
        private readonly Transform _content;

        public SettingsHelper(Transform content)
        {
            _content = content;
        }

        /// <summary>Adds a clone of the prefab registered for T under the content and returns its T.</summary>
        public T AddControl<T>() where T : Component
        {
            return NGUITools.AddChild(_content.gameObject, _prefabsDictionary[typeof(T)]).GetComponent<T>();
        }
    }
}

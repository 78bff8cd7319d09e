using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;
using Assets.FenvilorLib.Unity3D.Layout;
using Assets.FenvilorLib.Unity3D.Popup;
using Assets.FenvilorLib.Unity3D.Settings;
using UnityEngine;

namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Settings popup that slides in from the right. The bars derived from it build their
    /// controls with SettingsHelper and then call OpenBar; GoBack closes it.
    /// </summary>
    public class SettingsBar : PopUpBase
    {
        #region Settings

        public GameObject TitleButtonPrefab;
        public GameObject RadioButtonGroupPrefab;
        public GameObject SettingsLabelPrefab;
        public GameObject DoneButtonPrefab;
        public UIList ContentList;

        private readonly TimeSpan _slideTime = TimeSpan.FromMilliseconds(300);
        private readonly List<GameObject> _closedControls = new List<GameObject>();
        private Vector3 _restPosition;
        private Storyboard _storyboard;

        #endregion

        /// <summary>
        /// A fresh helper for every opening: one is made on the first activation and a new one
        /// each time the bar closes, since a bar may register extra prefabs while it opens.
        /// </summary>
        protected SettingsHelper SettingsHelper { get; private set; }

        /// <summary>
        /// True while the bar slides in or out.
        /// </summary>
        protected bool IsAnimate { get; private set; }

        private Vector3 OffScreenPosition
        {
            get { return _restPosition + new Vector3(Screen.width, 0, 0); }
        }

        #region UnityCallbacks

        protected void Awake()
        {
            // The scene places the bar where it rests when open.
            _restPosition = transform.localPosition;
            SettingsHelper = CreateSettingsHelper();
        }

        #endregion

        protected void OpenBar()
        {
            // Reopened while still sliding out: the old controls go at once.
            DestroyClosedControls();
            Slide(OffScreenPosition, _restPosition, null);
        }

        /// <summary>
        /// Slides the bar out, then removes its controls and deactivates it.
        /// </summary>
        public override void Close()
        {
            foreach (Transform control in ContentList.transform)
                _closedControls.Add(control.gameObject);
            SettingsHelper = CreateSettingsHelper();
            Slide(transform.localPosition, OffScreenPosition, delegate
            {
                DestroyClosedControls();
                gameObject.SetActive(false);
            });
        }

        private SettingsHelper CreateSettingsHelper()
        {
            var helper = new SettingsHelper(ContentList.transform);
            helper._prefabsDictionary.Add(typeof(TitleButton), TitleButtonPrefab);
            helper._prefabsDictionary.Add(typeof(RadioButtonGroup), RadioButtonGroupPrefab);
            helper._prefabsDictionary.Add(typeof(SettingsLabel), SettingsLabelPrefab);
            helper._prefabsDictionary.Add(typeof(DoneButton), DoneButtonPrefab);
            return helper;
        }

        private void DestroyClosedControls()
        {
            foreach (var control in _closedControls)
                Destroy(control);
            _closedControls.Clear();
        }

        /// <summary>
        /// A running slide is stopped without its completion: a bar closed while opening slides out
        /// from where it is, and one reopened while closing is not deactivated.
        /// </summary>
        private void Slide(Vector3 from, Vector3 to, Action completed)
        {
            if (_storyboard != null)
                _storyboard.Stop();

            IsAnimate = true;
            _storyboard = gameObject.AddComponent<Storyboard>();
            _storyboard.IsDestroyOnStop = true;

            var animation = new Vector3Animation
            {
                Duration = _slideTime,
                From = from,
                To = to,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut }
            };
            animation.Tick += value => transform.localPosition = (Vector3)value;
            _storyboard.Children.Add(animation);

            _storyboard.Completed += delegate
            {
                _storyboard.Stop();
                IsAnimate = false;
                if (completed != null)
                    completed();
            };
            _storyboard.Begin();
        }
    }
}

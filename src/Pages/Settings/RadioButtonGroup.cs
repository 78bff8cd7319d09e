/*
 * Builds a radio button list for an enum-valued setting. Start creates one toggle for each member
 * of Value's enum type under ContentList, puts the toggles in one NGUI toggle group, labels them
 * from RadiobuttonsLabels and keeps Value in step with whichever toggle turns on. It then sizes
 * the background sprite and positions the list from the children's box colliders.
 */
using Assets.FenvilorLib.Unity3D.Layout;
using Assets.FenvilorLib.Unity3D.Settings;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Pages.Settings
{
    public class RadioButtonGroup : SettingsControlBase<IComparable>
    {
        public GameObject RadioButtonPrefab;
        public UIList ContentList;
        public Dictionary<IComparable, string> RadiobuttonsLabels = new Dictionary<IComparable, string>();
        private Dictionary<IComparable, UIToggle> _valueCheckboxesMap = new Dictionary<IComparable, UIToggle>();
        /// <summary>
        /// Shared across all groups; each Start takes the current number and increments it, so
        /// toggles of separate groups never share an NGUI group and cannot switch each other off.
        /// </summary>
        private static int _lastGroupIndex = 1;
        private const float ControlScaleHeight = 0.8f;
        private const float ContentPositionCoef = 0.5f;

        /// <summary>
        /// Value must hold an enum member before Start runs; otherwise Start logs an error and
        /// builds nothing.
        /// </summary>
        void Start()
        {
            if (Value == null)
            {
                Debug.LogError("Value of SettingsRadioButtonGroup can not be null.");
                return;
            }

            if (!(Value is Enum))
            {
                Debug.LogError("Value.GetType() of SettingsRadioButtonGroup must be Enum.");
                return;
            }

            var enumValues = Enum.GetValues(Value.GetType());

            var currentGroupIndex = _lastGroupIndex;
            _lastGroupIndex++;

            for (var i = 0; i < enumValues.Length; i++)
            {
                var enumValue = (IComparable)enumValues.GetValue(i);
                var radioButon = NGUITools.AddChild(ContentList.gameObject, RadioButtonPrefab);
                UIToggle uiCheckbox = radioButon.GetComponent<UIToggle>();
                uiCheckbox.group = currentGroupIndex;
                _valueCheckboxesMap.Add(enumValue, uiCheckbox);

                uiCheckbox.onChange.Add(new EventDelegate(() =>
                {
                    if (uiCheckbox.value)
                        Value = enumValue;
                }));

                // Toggles for other members are switched off; the one equal to Value keeps the
                // prefab's initial state.
                if (!Value.Equals(enumValue))
                    uiCheckbox.value = false;

                var label = uiCheckbox.gameObject.GetComponentInChildren<UILabel>();

                if (label != null)
                {
                    var labelText = enumValue.ToString();
                    if (RadiobuttonsLabels.ContainsKey(enumValue))
                        labelText = RadiobuttonsLabels[enumValue];

                    label.text = labelText;
                    // Example: i = 0 with label "0 - 5" names the object "1. 0 - 5"; if it is the
                    // first child, the loop below then prefixes its child index, giving "0. 1. 0 -
                    // 5".
                    radioButon.name = i + 1 + ". " + labelText;
                }
            }

            var height = 0f;
            var width = 0f;

            // Height is the sum of the children's collider heights and width is that of the widest
            // collider; children without a BoxCollider add nothing.
            for (var i = 0; i < ContentList.gameObject.transform.childCount; i++)
            {
                var content = ContentList.gameObject.transform.GetChild(i);
                content.name = i + ". " + content.name;
                var collider = content.GetComponent<BoxCollider>();

                if (collider != null)
                {
                    height += collider.size.y;
                    var localWidth = collider.size.x;
                    if (localWidth > width)
                        width = localWidth;
                }
            }

            SetSize(new Vector3(width, height));
        }

        void SetSize(Vector3 size)
        {
            var uiImage = gameObject.GetComponent<UISprite>();
            uiImage.width = (int)size.x;
            uiImage.height = (int)(size.y * ControlScaleHeight);

            // Example: size (300, 180) gives a 300 by 144 sprite and places the list at (-150, 60,
            // -0.5).
            ContentList.transform.localPosition = new UnityEngine.Vector3(-size.x * ContentPositionCoef, size.y * ContentPositionCoef - 30, -0.5f);
        }
    }
}

// Stand-in for NGUI's UIToggle (replacement written for this project).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A check box; enabled toggles sharing a nonzero group act as radio buttons.
/// </summary>
public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> _enabledToggles = new List<UIToggle>();

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    private bool _value;

    /// <summary>
    /// Switching on switches off the other enabled toggles of the group; every change runs onChange.
    /// </summary>
    public bool value
    {
        get { return _value; }
        set
        {
            if (_value == value)
                return;
            _value = value;
            if (value && group != 0)
            {
                foreach (var toggle in _enabledToggles)
                {
                    if (toggle != this && toggle.group == group)
                        toggle.value = false;
                }
            }
            foreach (var callback in onChange)
                callback.Execute();
        }
    }

    private void OnEnable()
    {
        _enabledToggles.Add(this);
    }

    private void OnDisable()
    {
        _enabledToggles.Remove(this);
    }

    private void OnClick()
    {
        value = true;
    }
}

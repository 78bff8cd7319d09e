/*
 * Pulses an object's scale between its starting scale and that scale plus 0.09 on each axis. The
 * pulse loops while the component is enabled and stops when it is disabled or clicked. Awake
 * records the base scale, OnEnable starts a forever repeating, auto-reversing storyboard animation
 * that writes each tick into the transform, and OnDisable stops it.
 */
using System;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;
using UnityEngine;

namespace Assets.Scripts.Pages.Menu
{
    public class ButtonScaling : MonoBehaviour
    {
        /// <summary>
        /// Added to each axis, e.g. a default scale of (1, 1) zooms to (1.09, 1.09).
        /// </summary>
        private const float ScalingAmplitude = 0.09f;
        /// <summary>
        /// Seconds for one direction; with AutoReverse a full pulse takes 1.6 s.
        /// </summary>
        private const double AnimationTime = 0.8;
        private Vector2 _defaultScale;
        private Vector2 _zoomedScale;
        private Transform _cashedTransform;
        private Storyboard _animatingStoryboard;

        private void Awake()
        {
            _cashedTransform = transform;
            // Read in Awake, before any animation, so the base is the unanimated scale.
            _defaultScale = _cashedTransform.localScale;
            _zoomedScale = new Vector2(_defaultScale.x + ScalingAmplitude, _defaultScale.y + ScalingAmplitude);
        }

        private void OnEnable()
        {
            // A new Storyboard component is added on every enable.
            AnimateButton(_defaultScale, _zoomedScale);
        }

        private void OnDisable()
        {
            if (_animatingStoryboard != null)
            {
                _animatingStoryboard.Stop();
            }
        }

        private void OnClick()
        {
            // A click stops the pulse exactly as disabling does.
            OnDisable();
        }

        private void AnimateButton(Vector2 from, Vector2 to)
        {
            var scaleAnimation = new Vector3Animation
                {
                    Duration = TimeSpan.FromSeconds(AnimationTime),
                    From = from,
                    To = to,
                    RepeatForever = true,
                    AutoReverse = true,
                    EasingFunction = new Linear { EasingMode = EasingMode.EaseOut },
                };

            scaleAnimation.Tick += delegate(object value)
                {
                    _cashedTransform.localScale = (Vector3)value;
                };
            _animatingStoryboard = gameObject.AddComponent<Storyboard>();
            _animatingStoryboard.Children.Add(scaleAnimation);
            // Set so that stopping in OnDisable also ends this storyboard, and the next OnEnable
            // adds a fresh one.
            _animatingStoryboard.IsDestroyOnStop = true;
            _animatingStoryboard.Completed += delegate { };
            _animatingStoryboard.Begin();
        }
    }
}

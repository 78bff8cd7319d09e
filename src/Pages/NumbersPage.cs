/*
 * Shows a single number that the user steps through with arrow buttons. The number's audio plays
 * and the label pulses on each change or tap. On navigation the arrows stay disabled and the label
 * shows the range start; one second later Init plays it and enables the arrows. Arrow steps wrap
 * within the range chosen in the options, and taps are ignored while the current number's sound or
 * zoom is still running. Finish stops sounds, the zoom and pending coroutines, both on leaving and
 * before the settings callback restarts at the range start.
 */
using System;
using System.Collections;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.Scripts.Pages.Settings;
using UnityEngine;

namespace Assets.Scripts.Pages
{
    public class NumbersPage : PageBase
    {
        /// <summary>
        /// Reference screen size: the label scale is the smaller of screen width/300 and
        /// height/300.
        /// </summary>
        private readonly Vector2 _defaultScreenSize = new Vector2(300, 300);
        private readonly Vector2 _defaultNumberScale = Vector2.one;
        /// <summary>
        /// Zoom target, 120% of the label's current scale.
        /// </summary>
        private readonly Vector2 _zoomNumberScale = new Vector2(1.2f, 1.2f);
        private readonly TimeSpan _numberAnimationDuration = TimeSpan.FromMilliseconds(250);
        public UILabel NumberLabel;
        public UIButtonLockable ButtonSettings;
        public NumbersSettings Settings;
        public UIButtonSimple LeftArrowButton;
        public UIButtonSimple RightArrowButton;
        public UIButtonSimple NumberButton;

        private Storyboard _numberAnimationStoryboard;
        private int _min;
        private int _max;
        private int _currentNumber;
        /// <summary>
        /// Sound name of the current number, used to block input while it plays.
        /// </summary>
        private string _currentNumberAudio;

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            FlurryAgent.Instance.logEvent("NumbersActivity");
            // Arrows stay off until WaitBeforeInit runs, so no step can happen before the first
            // number is played.
            SetArrowButtonsEnable(false);
            SetNumberRange();
            // Shows the range start right away, without sound, until Init runs after the delay.
            SetNumberAndScale();
            StartCoroutine(WaitBeforeInit(1));
        }
        public override void OnNavigatedFromCompleted()
        {
            base.OnNavigatedFromCompleted();
            // Also stops a WaitBeforeInit that has not fired yet if the page is left within a
            // second.
            Finish();
        }

        protected override void Start()
        {
            base.Start();
            ButtonSettings.Click += ShowSettings;
            LeftArrowButton.Click += OnLeftButtonClick;
            RightArrowButton.Click += OnRightButtonClick;
            NumberButton.Click += OnNumberClick;
        }

        private IEnumerator WaitBeforeInit(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Init();
            SetArrowButtonsEnable(true);
        }

        private void Init()
        {
            // Resets the current number to the range start, so restarts from settings begin at
            // min.
            SetNumberRange();
            ShowNumber();
        }

        private void Finish()
        {
            Application.AppMediaPlayer.StopAllSounds();
            if (_numberAnimationStoryboard != null)
            {
                Destroy(_numberAnimationStoryboard);
            }
            StopAllCoroutines();
        }

        private void SetArrowButtonsEnable(bool enable)
        {
            LeftArrowButton.collider.enabled = enable;
            RightArrowButton.collider.enabled = enable;
        }

        private void SetNumberRange()
        {
            // An option value outside these cases leaves _min and _max as they were.
            switch (Application.AppOptions.NumbersRange)
            {
                case EnumNumbersRange.From1To10:
                    {
                        _min = 1;
                        _max = 10;
                        break;
                    }
                case EnumNumbersRange.From11To20:
                    {
                        _min = 11;
                        _max = 20;
                        break;
                    }
                case EnumNumbersRange.From1To20:
                    {
                        _min = 1;
                        _max = 20;
                        break;
                    }
            }
            _currentNumber = _min;
        }

        private void ShowNumber()
        {
            // Wraps stepping: for 1..10, pressing left at 1 gives 0, which becomes 10, and
            // pressing right at 10 gives 11, which becomes 1.
            if (_currentNumber < _min)
            {
                _currentNumber = _max;
            }
            if (_currentNumber > _max)
            {
                _currentNumber = _min;
            }
            // The sound name is always en_ followed by the number, e.g. en_7.
            _currentNumberAudio = string.Format("en_{0}", _currentNumber);
            Application.AppMediaPlayer.PlaySound(_currentNumberAudio);
            // Resets the scale before zooming, so a zoom cut off by the next step does not leave
            // the label enlarged.
            SetNumberAndScale();
            ZoomNumber();
        }

        private void SetNumberAndScale()
        {
            // Example: a 600x900 screen gives min(2, 3) = 2.
            NumberLabel.transform.localScale = _defaultNumberScale * Mathf.Min(Screen.width / _defaultScreenSize.x, Screen.height / _defaultScreenSize.y);
            NumberLabel.text = _currentNumber.ToString();
        }

        private void ZoomNumber()
        {
            // Only one zoom storyboard exists at a time; the previous one is destroyed first.
            if (_numberAnimationStoryboard != null)
            {
                Destroy(_numberAnimationStoryboard);
            }
            _numberAnimationStoryboard = NumberLabel.gameObject.AddComponent<Storyboard>();
            var startScale = NumberLabel.transform.localScale;

            // Grows from the current scale to 1.2 times it over 250 ms, then auto-reverses back.
            var zoomInAnimation = new Vector2Animation
            {
                AutoReverse = true,
                Duration = _numberAnimationDuration,
                From = startScale,
                To = new Vector2(NumberLabel.transform.localScale.x * _zoomNumberScale.x, NumberLabel.transform.localScale.y * _zoomNumberScale.y),
                BeginTime = TimeSpan.FromMilliseconds(0),
                EasingFunction = { EasingMode = EasingMode.EaseInOut}
            };
            zoomInAnimation.Tick += delegate(object value)
                {
                    NumberLabel.transform.localScale = (Vector2)value;
                };
            _numberAnimationStoryboard.Children.Add(zoomInAnimation);
            _numberAnimationStoryboard.Completed += delegate
                {
                    // Stops the storyboard once the grow-and-return run is complete.
                    _numberAnimationStoryboard.Stop();
                };
            _numberAnimationStoryboard.Begin();
        }

        private void ShowSettings(object sender, EventArgs e)
        {
            Settings.OpenSettings(() =>
                                    {
                                        Finish();
                                        Init();
                                        // Settings can open before the delayed start, so the
                                        // arrows are enabled here as well.
                                        SetArrowButtonsEnable(true);
                                    });
            PopUps.Add(Settings);
        }

        private void OnLeftButtonClick(object sender, EventArgs e)
        {
            // Steps are ignored while the current number is still being spoken.
            if (Application.AppMediaPlayer.IsSoundPlaying(_currentNumberAudio))
            {
                return;
            }
            _currentNumber--;
            ShowNumber();
        }

        private void OnRightButtonClick(object sender, EventArgs e)
        {
            if (Application.AppMediaPlayer.IsSoundPlaying(_currentNumberAudio))
            {
                return;
            }
            _currentNumber++;
            ShowNumber();
        }

        private void OnNumberClick(object sender, EventArgs e)
        {
            // A tap repeats sound and zoom only when a storyboard exists, is not enabled, and the
            // sound has finished.
            if (_numberAnimationStoryboard == null || _numberAnimationStoryboard.IsEnabled || Application.AppMediaPlayer.IsSoundPlaying(_currentNumberAudio))
            {
                return;
            }
            Application.AppMediaPlayer.PlaySound(_currentNumberAudio);
            ZoomNumber();
        }
    }
}

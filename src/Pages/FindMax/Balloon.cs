/*
 * A numbered balloon that moves only vertically. Each animation replaces the previous Storyboard
 * on this object and drives localPosition.y through a DoubleAnimation tick. Loop swings back and
 * forth forever, MoveDown can start with a random begin time, and MoveUp rises from the current
 * height. A click disables the collider and reports the number read back from the label.
 */
using System;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;
using UnityEngine;
using Storyboard = Assets.FenvilorLib.Unity3D.Animations.Storyboard;

namespace Assets.Scripts.Pages.FindMax
{
    public class Balloon : MonoBehaviour
    {
        #region Settings

        private const float LocalScaleCoef = 1.3f;
        private const string BalloonSpriteName = "balloon_";

        public UILabel Label;
        public UISprite Sprite;

        public BoxCollider BoxCollider;

        private Storyboard _balloonAnimationStoryboard;
        private System.Action<Balloon, int> _clickCallback;

        /// <summary>
        /// The larger of the two ratios, height over 765 and width over 1366, read once when the
        /// component is created. At 1920x1080 it is max(1.412, 1.406) = 1.412, and SetBallon
        /// multiplies it by 1.3 to about 1.835.
        /// </summary>
        private readonly float _scaleCoef = Mathf.Max(Screen.height/765f, Screen.width/1366f);
        private readonly TimeSpan _loopDuration = TimeSpan.FromMilliseconds(4000);
        private readonly TimeSpan _moveUpDuration = TimeSpan.FromMilliseconds(800);
        /// <summary>
        /// Its Milliseconds component is -800, used as the lower bound of the random begin time.
        /// </summary>
        private readonly TimeSpan _waitDuration = TimeSpan.FromMilliseconds(-800);

        /// <summary>
        /// Parses the label text that SetBallon wrote, so the label must hold an integer when the
        /// balloon is clicked.
        /// </summary>
        private int GetNumber
        {
            get { return int.Parse(Label.text); }
        }

        #endregion

        /// <summary>
        /// Re-enables the collider that OnClick disables, so the balloon can be reused. The sprite
        /// name is balloon_ followed by spriteNum, for example balloon_3.
        /// </summary>
        public void SetBallon(int number, int spriteNum,System.Action<Balloon, int> callback)
        {
            BoxCollider.enabled = true;
            Label.text = number.ToString();
            Sprite.spriteName = BalloonSpriteName +  spriteNum;
            var scalePoint = _scaleCoef*LocalScaleCoef;
            Sprite.transform.localScale = new Vector2(scalePoint, scalePoint);
            _clickCallback = callback;
        }

        public void Loop(float from, float to)
        {
            PlayBalloonAnimation(transform, from, to, _loopDuration, null, false, true, true);
        }

        public void MoveDown(float from, float to, TimeSpan durationTime, bool waitForBegin = false, Action callback=null)
        {
            PlayBalloonAnimation(transform, from, to, durationTime, callback, waitForBegin);
        }

        public void MoveUp(float to, Action callback = null)
        {
            PlayBalloonAnimation(transform, transform.localPosition.y, to, _moveUpDuration, callback);
        }

        private void PlayBalloonAnimation(Transform tr,float from, float to, TimeSpan durationTime, System.Action callback = null, bool waitForBegin = false, bool repeat = false, bool autoReverse = false)
        {
            // Destroying the previous Storyboard keeps two animations from writing y at the same
            // time.
            if (_balloonAnimationStoryboard != null)
            {
                Destroy(_balloonAnimationStoryboard);
            }
            _balloonAnimationStoryboard = gameObject.AddComponent<Storyboard>();

            // With waitForBegin, BeginTime is a random whole number of milliseconds from -800 to
            // -1, because the integer Random.Range excludes its upper bound; otherwise it is 0.
            var animation = new DoubleAnimation
            {
                RepeatForever = repeat,
                AutoReverse = autoReverse,
                Duration = durationTime,
                From = from,
                To = to,
                BeginTime = TimeSpan.FromMilliseconds(waitForBegin ? UnityEngine.Random.Range(_waitDuration.Milliseconds, 0) : 0),
                EasingFunction = new PowerEase
                {
                    EasingMode = EasingMode.EaseInOut,
                    Power = 2.0f
                }
            };
            animation.Tick += value =>
            {
                // Assigning the Vector2 to localPosition keeps x and sets z to 0.
                tr.localPosition = new Vector2(tr.localPosition.x, (float) value);
            };
            _balloonAnimationStoryboard.Children.Add(animation);
            _balloonAnimationStoryboard.Completed += (sender, args) =>
            {
                _balloonAnimationStoryboard.Stop();
                if (callback != null)
                {
                    callback.Invoke();
                }
            };
            _balloonAnimationStoryboard.Begin();
        }

        void OnClick()
        {
            BoxCollider.enabled = false;
            if (_clickCallback != null)
            {
                _clickCallback.Invoke(this,GetNumber);
            }
        }
    }
}

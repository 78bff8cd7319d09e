/*
 * Shows a random prize picture from 18 resources, scaled to fit the screen, and calls a supplied
 * action when it is tapped. ShowPrize stores the action and shows the picture; a tap is accepted
 * only one second after the prize appeared or after the previous accepted tap. An accepted tap
 * plays a bell, runs the action, then hides the prize and clears the action.
 */
using System;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Pages;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Pages
{
    public class Prize : MonoBehaviour
    {
        /// <summary>
        /// Seconds a tap is ignored after the prize appears or after an accepted tap.
        /// </summary>
        private const float TimeoutRate = 1f;
        private const int PrizesCount = 18;
        private const string PrizesPath = "Graphics/Prizes/";

        /// <summary>
        /// The fitted picture takes 1/1.5 of the work area in each direction.
        /// </summary>
        private const float ScreenBordersOffsetCoef = 1.5f;
        private const float PrizeDefaultScaleCoef = 1f;
        /// <summary>
        /// The work area is 85% of the screen.
        /// </summary>
        private const float ScreenBordersScale = 0.85f;

        public UITexture PrizeTexture;
        public UIButtonSimple PrizeButton;

        private Action _onClickAction;
        private float _timeout;

        private void Start()
        {
            PrizeButton.Click += OnPrizeClick;
        }

        public void ShowPrize(Action onClickAction)
        {
            // Stored before GeneratePrize, so the action is in place when the prize becomes
            // visible.
            _onClickAction = onClickAction;
            GeneratePrize();
        }

        public void HidePrize()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            // Cleared so a later tap cannot run the same action again.
            _onClickAction = null;
        }

        public void OnPrizeClick(object sender, EventArgs eventArgs)
        {
            // Taps before _timeout are dropped, e.g. shown at 10.0 s, a tap at 10.4 s is ignored
            // and one at 11.2 s is accepted.
            if (Time.time > _timeout)
            {
                _timeout = Time.time + TimeoutRate;
                Application.AppMediaPlayer.PlaySound(MediaPlayer.MagicBell, false);
                if (_onClickAction != null)
                {
                    _onClickAction();
                }
                HidePrize();
            }
        }

        private void GeneratePrize()
        {
            Application.AppMediaPlayer.PlaySound(MediaPlayer.MagicBell, true);
            gameObject.SetActive(true);
            // Random.Range with ints excludes the top, so the picture index is 1..18.
            PrizeTexture.mainTexture = Resources.Load(string.Format("{0}{1}", PrizesPath, Random.Range(1, PrizesCount + 1))) as Texture;
            var workWidth = Screen.width * ScreenBordersScale;
            var workHeight = Screen.height * ScreenBordersScale;
            // Example: 1000x800 screen gives an 850x680 work area and a 566.7x453.3 target. A
            // 512x512 texture then scales by min(1.107, 0.885) = 0.885.
            var spriteWidth = workWidth / ScreenBordersOffsetCoef;
            var spriteHeight = workHeight / ScreenBordersOffsetCoef;
            PrizeTexture.transform.localScale = Vector2.one * Mathf.Min(spriteWidth / PrizeTexture.width,
                                                                 spriteHeight / PrizeTexture.height) * PrizeDefaultScaleCoef;

            // Starts the tap cooldown at the moment the prize appears.
            _timeout = Time.time + TimeoutRate;
        }
    }
}

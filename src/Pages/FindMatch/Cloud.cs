/*
 * A numbered cloud for the matching game. SetCloud stores the number and a click callback. A click
 * plays a drip sound and reports the cloud with its number. ShowLightning switches to the
 * lightning sprite, blinks it and then destroys the cloud.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Pages.FindMatch
{
    public class Cloud : MonoBehaviour
    {
        private const string CloudSpritename = "cloud_with_lightning";
        private const int LightningTime = 5;

        public UILabel Label;
        public UISprite Sprite;
        public BoxCollider BoxCollider;
        public Cloud Pair;

        private int _number;

        private System.Action<Cloud, int> _clickCallback;

        public void SetCloud(int number, System.Action<Cloud, int> callback)
        {
            _number = number;
            Label.text = _number.ToString();
            _clickCallback = callback;
        }

        public void SetLabel(bool show)
        {
            Label.gameObject.SetActive(show);
        }

        public void ShowLightning()
        {
                Application.AppMediaPlayer.PlaySound(MediaPlayer.LightningBolt,false);
            Sprite.spriteName = CloudSpritename;
            StartCoroutine(StartLightning());
        }

        /// <summary>
        /// The collider and label are disabled first so the cloud cannot be clicked while it
        /// blinks. Five on-off cycles of 0.1 s each way last about one second before the object is
        /// destroyed.
        /// </summary>
        IEnumerator StartLightning()
        {
            BoxCollider.enabled = false;
            Label.enabled = false;
            for (var i = 0; i < LightningTime; i++)
            {
                Sprite.alpha = 1;
                yield return new WaitForSeconds(0.1f);
                Sprite.alpha = 0;
                yield return new WaitForSeconds(0.1f);
            }
            Destroy(gameObject);
            StopAllCoroutines();
        }

        void OnClick()
        {
                Application.AppMediaPlayer.PlaySound(MediaPlayer.Drip,false);
            // Before SetCloud runs, the callback is null and a click only plays the sound.
            if (_clickCallback != null)
            {
                _clickCallback.Invoke(this,_number);
            }
        }
    }
}

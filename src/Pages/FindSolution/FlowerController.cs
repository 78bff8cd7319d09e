/*
 * Plays the spoken number for a flower's Index and fades its sprite to half alpha and back,
 * ignoring taps while the fade runs.
 */
using System;
using Assets.FenvilorLib.Unity3D.Animations;
using UnityEngine;

namespace Assets.Scripts.Pages.FindSolution
{
	public class FlowerController : MonoBehaviour
	{
		private const int EnSoundsCount = 20;

		public UISprite FlowerSprite;
		[HideInInspector]
		public int Index;

		private readonly TimeSpan _flowerAnimationTime = TimeSpan.FromMilliseconds(350);

		private Storyboard _storyboard;
		private bool _isAnimating;

		private void OnClick()
		{
			if (_isAnimating)
				return;

			// Only indexes 1 to 20 have a number sound; any other index just fades.
			if (Index >= 1 && Index <= EnSoundsCount)
			{
				Application.AppMediaPlayer.PlaySound(MediaPlayer.NumbersPrefix + Index);
			}

			if (_storyboard != null)
				Destroy(_storyboard);

			_storyboard = gameObject.AddComponent<Storyboard>();

			// The fade starts from the current alpha, so a sprite at 1 dims to 0.5.
			var alpha = FlowerSprite.alpha;
			var halfAlpha = alpha/2;

			var animation = new DoubleAnimation
			{
				AutoReverse = true,
				Duration = _flowerAnimationTime,
				From = alpha,
				To = halfAlpha
			};

			animation.Tick += delegate (object y)
			{
				FlowerSprite.alpha = (float)y;
			};

			_storyboard.Children.Add(animation);

			_isAnimating = true;
			_storyboard.Completed += delegate
			{
				_isAnimating = false;
			};

			_storyboard.Begin();
		}
	}
}

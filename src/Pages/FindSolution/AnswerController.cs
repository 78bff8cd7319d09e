/*
 * Makes an answer label react to a tap by bouncing up and back, passing its text to the owner
 * first. Whatever action the owner returns runs once the bounce ends, and a flag ignores taps
 * until then.
 */
using System;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;
using UnityEngine;

namespace Assets.Scripts.Pages.FindSolution
{
	public class AnswerController : MonoBehaviour
	{
		private const int AnimationOffsetY = 20;

		public UILabel Text;
		public Func<string, Action> Click;
		public Transform Transform;

		private readonly TimeSpan _animationTime = TimeSpan.FromMilliseconds(100);

		private Storyboard _storyboard;
		private bool _isAnimating;

		private void OnClick()
		{
			if (_isAnimating)
				return;

			Animate();
		}

		private void Animate()
		{
			_isAnimating = true;
			// Click must be assigned before any tap, and it is called at tap time with the label
			// text. The action it returns may be null and runs only after the storyboard
			// completes.
			var callbackAction = Click(Text.text);

			// Destroying the previous storyboard keeps at most one on this object.
			if (_storyboard != null)
				Destroy(_storyboard);

			_storyboard = gameObject.AddComponent<Storyboard>();

			var startY = Transform.localPosition.y;
			var x = Transform.localPosition.x;
			var raisedY = Transform.localPosition.y + AnimationOffsetY;

			var animation = new DoubleAnimation
			{
				AutoReverse = true,
				Duration = _animationTime,
				EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut },
				From = startY,
				To = raisedY
			};

			animation.Tick += delegate(object y)
			{
				Transform.localPosition = new Vector2(x, (float) y);
			};

			_storyboard.Children.Add(animation);

			_storyboard.Completed += delegate
			{
				_isAnimating = false;
				if (callbackAction != null)
					callbackAction();
			};

			_storyboard.Begin();
		}

		public void Visible(bool show)
		{
			Text.enabled = show;
		}
	}
}

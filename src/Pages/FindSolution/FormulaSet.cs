/*
 * Lays out a five-label formula (three parts, "=" and "?") as a centred row and animates it.
 * FormulaResetPosition does the layout: vertical position from FormulaPosition, font size from
 * screen height, labels chained left to right, and a fitting scale. FormulaAnimation swaps labels
 * 1 and 2 in a three-leg move, alternating direction on each call. AnimateAnswer writes the answer
 * into the last label, lays the row out again and pulses that label. Every layout, including the
 * one on disable, stops the swap and resets its flags.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;
using UnityEngine;

namespace Assets.Scripts.Pages.FindSolution
{
	public class FormulaSet : MonoBehaviour
	{
		public enum FormulaPosition
		{
			Highest = 0,
			High = 1,
			Center = 2
		}

		private const int RotateAnimationTimeMs = 400;
		private const int DefaultYOffset = 8;
		private const float LocalOffset = 5;
		private const float FontSizeOfScreenHeightMagicCoef = 7;
		private const float ScreenBorderWidthPercentage = 0.75f;
		private const float ScreenBorderHeightPercentage = 0.2f;

		public UILabel[] FormulaLabels;

		private float _xOffset;
		private Transform _cashTransform;

		private readonly TimeSpan _correctAnswerAnimation = TimeSpan.FromMilliseconds(150);
		private readonly float _centerOffset = Screen.height / 15f;
		private readonly float _highestOffset = Screen.height / 2.7f;
		private readonly float _highOffset = Screen.height / 4.2f;
		private readonly Vector3 _answerMaxScale = new Vector3(1.5f, 1.5f);
		private FormulaPosition _currentFormulaPosition = FormulaPosition.Center;

		private bool _animationRun;
		private bool _reverseAnimation;

		private Storyboard _formulaStoryboard;
		private Storyboard _answerStoryboard;

		public void Awake()
		{
			_cashTransform = transform;
			// This value is provisional, since FormulaResetPosition recomputes it.
			_xOffset = FormulaLabels[0].transform.localPosition.x;
		}

		private void OnDisable()
		{
			// Stops any running swap and rebuilds the centred layout, which puts labels 1 and 2
			// back in order.
			FormulaResetPosition(FormulaPosition.Center, true);
		}

		public void SetFormulaColor(Color32 color)
		{
			foreach (var label in FormulaLabels)
				label.color = color;
		}

		/// <summary>
		/// parts needs at least three entries, and FormulaLabels needs at least five.
		/// </summary>
		public void UpdateFormula(List<string> parts, FormulaPosition position)
		{
			FormulaLabels[0].text = parts[0];
			FormulaLabels[1].text = parts[1];
			FormulaLabels[2].text = parts[2];
			FormulaLabels[3].text = "=";
			FormulaLabels[4].text = "?";

			_currentFormulaPosition = position;
			FormulaResetPosition(position, true);
		}

		/// <summary>
		/// Обработка позиции формулы
		/// </summary>
		public void FormulaResetPosition(FormulaPosition position, bool centerPivot)
		{
			if (_formulaStoryboard != null)
			{
				_formulaStoryboard.Stop();
			}

			// Clearing _reverseAnimation means the next swap after any layout moves forward again.
			_animationRun = false;
			_reverseAnimation = false;

			float pos;
			switch (position)
			{
				case FormulaPosition.Center:
					pos = _centerOffset;
					break;
				case FormulaPosition.Highest:
					pos = _highestOffset;
					break;
				case FormulaPosition.High:
					pos = _highOffset;
					break;
				default:
					pos = _centerOffset;
					break;
			}

			_cashTransform.localPosition = new Vector2(0, pos);

			foreach (var label in FormulaLabels)
				label.fontSize = Convert.ToInt32(Screen.height / FontSizeOfScreenHeightMagicCoef);

			var totalOffset = 0f;

			for (var i = 0; i < FormulaLabels.Length; i++)
				totalOffset += FormulaLabels[i].width + LocalOffset;

			// This is the centre of label 0 that centres the whole row. Five labels 40 wide give a
			// total of 225 and _xOffset -92.5.
			_xOffset = -totalOffset / 2 + FormulaLabels[0].width / 2f;

			if (centerPivot)
				FormulaLabels[0].transform.localPosition = new Vector2(_xOffset, DefaultYOffset);

			// Each centre is the previous centre plus both half widths plus 5, so 40-wide labels
			// sit at -92.5, -47.5, -2.5, 42.5 and 87.5. When centerPivot is false, label 0 keeps
			// its x and the rest chain from it.
			for (var i = 0; i < FormulaLabels.Length - 1; i++)
				FormulaLabels[i + 1].transform.localPosition = new Vector2(FormulaLabels[i].transform.localPosition.x + FormulaLabels[i].width / 2f + FormulaLabels[i + 1].width / 2f + LocalOffset,
					DefaultYOffset);

			// Задаем коэффициент увеличения/уменьшения формулы
			var availableWidth = Screen.width*ScreenBorderWidthPercentage;
			var availableHeight = Screen.height*ScreenBorderHeightPercentage;
			// The scale is the smaller of the width fit and the "=" label's height fit, each times
			// 0.75. With centerPivot false the scale is left as it was.
			var scale = Vector2.one*
			            Mathf.Min(availableWidth/totalOffset*ScreenBorderWidthPercentage,
			                availableHeight/FormulaLabels[3].height*ScreenBorderWidthPercentage);

			if (centerPivot)
				_cashTransform.localScale = scale;
		}

		public void FormulaAnimation()
		{
			// Ignored while a swap runs; the storyboard's Completed handler clears the flag.
			if (_animationRun) return;
			_animationRun = true;
			Application.AppMediaPlayer.PlaySound(MediaPlayer.MagicBell);
			AnimateFormula();
		}

		/// <summary>
		/// Обработка ответа
		/// </summary>
		public void AnimateAnswer(int answer)
		{
			var labelAnswer = FormulaLabels[FormulaLabels.Length - 1];

			labelAnswer.text = answer.ToString();

			// Passing false re-chains the labels around the new answer width without moving label
			// 0 or rescaling. It also stops a running swap and resets its direction.
			FormulaResetPosition(_currentFormulaPosition, false);

			if (_answerStoryboard != null)
				Destroy(_answerStoryboard);

			_answerStoryboard = gameObject.AddComponent<Storyboard>();

			// The scale goes from 1 to 1.5 and, with AutoReverse, back.
			var animation = new Vector3Animation
			{
				AutoReverse = true,
				Duration = _correctAnswerAnimation,
				From = Vector3.one,
				To = _answerMaxScale,
				EasingFunction = new Linear { EasingMode = EasingMode.EaseIn },
				BeginTime = TimeSpan.FromMilliseconds(0)
			};

			animation.Tick += delegate(object value)
			{
				labelAnswer.transform.localScale = (Vector3) value;
			};

			_answerStoryboard.Children.Add(animation);
			_answerStoryboard.Begin();
		}

		/// <summary>
		/// Обработка формулы
		/// </summary>
		private void AnimateFormula()
		{
			if (_formulaStoryboard != null)
				Destroy(_formulaStoryboard);

			_formulaStoryboard = gameObject.AddComponent<Storyboard>();

			var label1 = FormulaLabels[1];
			var label2 = FormulaLabels[2];

			var label1Position = (Vector2)label1.transform.localPosition;
			var label2Position = (Vector2)label2.transform.localPosition;

			// dir multiplies the y term twice, so label 1 always rises by label 2's height and
			// label 2 always drops by label 1's height. Only the x shift flips: going forward,
			// label 1 moves right by label 2's width plus 5 and label 2 moves left by label 1's
			// width plus 5.
			var dir = _reverseAnimation ? -1 : 1;

			AnimateLabel(label1, label1Position, label1Position + dir * new Vector2(label2.width + LocalOffset, dir * label2.height));
			AnimateLabel(label2, label2Position, label2Position - dir * new Vector2(label1.width + LocalOffset, dir * label1.height));

			_reverseAnimation = !_reverseAnimation;
			_formulaStoryboard.Completed +=
				delegate { _animationRun = false; };

			_formulaStoryboard.Begin();
		}

		private void AnimateLabel(Component label, Vector2 localPosition, Vector2 position3)
		{
			// Builds three 400 ms legs starting at 0, 400 and 800 ms: vertical to the target row,
			// across to the target x, then vertical back to the starting row.
			var step1 = localPosition;
			var step2 = new Vector2(localPosition.x, position3.y);
			var step3 = new Vector2(position3.x, step1.y);

			AddAnimation(label, step1, step2, 0);
			AddAnimation(label, step2, position3, 1);
			AddAnimation(label, position3, step3, 2);
		}

		private void AddAnimation(Component label, Vector2 from, Vector2 to, int step)
		{
			var animation = new Vector2Animation
			{
				From = from,
				To = to,
				Duration = TimeSpan.FromMilliseconds(RotateAnimationTimeMs),
				BeginTime = TimeSpan.FromMilliseconds(RotateAnimationTimeMs*step)
			};

			animation.Tick += delegate(object position)
			{
				label.transform.localPosition = (Vector2)position;
			};

			_formulaStoryboard.Children.Add(animation);
		}
	}
}

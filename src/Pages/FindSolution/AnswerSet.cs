/*
 * Lays out the answer labels in one row below the screen centre, scaled to fit, and shows or hides
 * all of their texts together.
 */
using UnityEngine;

namespace Assets.Scripts.Pages.FindSolution
{
	public class AnswerSet : MonoBehaviour
	{
		private const float ScreenBorderScaleCoef = 0.8f;
		private const float YOffsetCoef = 2.7f;
		private const float NumberOffsetXCoef = 0.9f;

		public AnswerController[] Answers;

		public void Awake()
		{
			PlaceAnswers();
		}

		public void PlaceAnswers()
		{
			// The gap is width / (n + 1), and the first answer starts 0.9 of a gap in from the
			// left edge. Width 1000 with 3 answers gives a gap of 250, so x is -275, -25 and 225.
			transform.localPosition = new Vector2(0, -Screen.height / YOffsetCoef);

			var widthPerAnswer = Screen.width / (Answers.Length + 1f);
			var availableWidth = Screen.width * ScreenBorderScaleCoef;
			var availableHeight = Screen.height * ScreenBorderScaleCoef;
			var availableWidthPerAnswer = availableWidth / Answers.Length;
			var xSpawn = -Screen.width / 2f + widthPerAnswer * NumberOffsetXCoef;
			var i = 0;

			foreach (var ac in Answers)
			{
				ac.Transform.localPosition = new Vector3(xSpawn + (widthPerAnswer * i), 0, 0);
				// Every answer gets the same scale, taken from the last label's size: the smaller
				// of its width fit and height fit, times 0.8.
				ac.Transform.localScale =
					Vector2.one*
					Mathf.Min(availableWidthPerAnswer/Answers[Answers.Length - 1].Text.width*ScreenBorderScaleCoef,
						availableHeight/Answers[Answers.Length - 1].Text.height*ScreenBorderScaleCoef);
				i++;
			}
		}

		public void HideAnswers()
		{
			foreach (var ac in Answers)
				ac.Visible(false);
		}

		public void ShowAnswers()
		{
			foreach (var ac in Answers)
				ac.Visible(true);
		}
	}
}

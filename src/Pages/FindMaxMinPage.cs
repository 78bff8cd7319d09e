/*
 * Runs a round game where the player taps the largest or smallest number on a row of balloons,
 * with the mode taken from the navigation argument. Entering the page sets the mode and plays the
 * spoken prompt. Once navigation completes, Init builds one balloon per configured count, and
 * ShowBalloons gives each balloon a distinct random number and drops it in. CheckNumber judges
 * each tap against every number on screen: a wrong tap sinks that balloon and resets the streak,
 * while a right tap lifts all balloons and the last arrival starts the next round. Leaving the
 * page tears the balloons down through Finish, and closing settings runs Finish and then Init with
 * the new options.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Animations;
using Assets.FenvilorLib.Unity3D.Animations.EasingFunction;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.Popup;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using Assets.Scripts.Pages.FindMax;
using Assets.Scripts.Pages.Settings;
using UnityEngine;

namespace Assets.Scripts.Pages
{
	public class FindMaxMinPage : PageBase
	{
		private const float BottomPointCoef = 3.1f;
		private const float WrongPointCoef = 4.8f;
		/// <summary>
		/// Consecutive correct rounds needed before the prize shows; a wrong tap resets the count
		/// to zero.
		/// </summary>
		private const int PassLevelsToPrize = 4;
		private const int IncorrectSoundsMax = 7;
		private const int CorrectSoundsMax = 12;

		public enum GameType
		{
			Max = 0,
			Min = 1
		}

		public Balloon BalloonPrefab;
		public Transform BalloonsContainer;
		public Prize PrizePrefab;
		public UIButtonLockable ButtonSettings;
		public FindMaxMinSettings FindMaxMinSettings;

		private int _balloonsCount;
		private int _maxRandomNumber;
		private int _passedLevels;

		private float _topPoint;
		private float _wrongPoint;

		private bool _correctAnswerTapped;

		private GameType _gameType;

		/// <summary>
		/// the_highest_point
		/// </summary>
		private readonly float _spawnPoint = Screen.height * 0.8f;

		/// <summary>
		/// the_lowest_point
		/// </summary>
		private readonly float _bottomPoint = -Screen.height / 2f * 0.2f;

		private readonly TimeSpan _moveDownSlow = TimeSpan.FromMilliseconds(4000);
		private readonly TimeSpan _moveDownQuick = TimeSpan.FromMilliseconds(500);

		private readonly List<Balloon> _balloonsList = new List<Balloon>();
		private readonly List<int> _numbersList = new List<int>();
		private readonly List<int> _randomNumbers = new List<int>();

		public override void OnNavigatedTo(object arg)
		{
			base.OnNavigatedTo(arg);

			// The argument must be a boxed GameType, or this cast throws.
			_gameType = (GameType) arg;

			FlurryAgent.Instance.logEvent(_gameType == GameType.Max
				? "ChooseMaxNumberActivity"
				: "ChooseMinNumberActivity");

			Application.AppMediaPlayer.PlaySound(_gameType == GameType.Max ? MediaPlayer.FindLargest : MediaPlayer.FindSmallest);
		}

		public override void OnNavigatedToCompleted()
		{
			base.OnNavigatedToCompleted();
			Init();
		}

		public override void OnNavigatedFromCompleted()
		{
			base.OnNavigatedFromCompleted();
			Finish();
		}

		protected override void Start()
		{
			base.Start();

			ButtonSettings.Click += ShowSettings;
		}

		private void Init()
		{
			// Both points scale the negative bottom point, so they sit further down. With
			// Screen.height 1000, bottom is -100, top is -310, wrong is -480 and spawn is 800.
			_topPoint = _bottomPoint * BottomPointCoef;
			_wrongPoint = _bottomPoint * WrongPointCoef;

			_balloonsCount = (int) Application.AppOptions.CountBalloons;
			_maxRandomNumber = (int) Application.AppOptions.CompareRange;

			CreateBalloons();
			ShowBalloons();
		}

		private void Finish()
		{
			Application.AppMediaPlayer.StopAllSounds();

			foreach (var balloon in _balloonsList)
				Destroy(balloon.gameObject);

			_balloonsList.Clear();

			_passedLevels = 0;
			PrizePrefab.HidePrize();
		}

		private void ShowSettings(object sender, EventArgs e)
		{
			FindMaxMinSettings.OpenSettings(_gameType, delegate
			{
				// Every balloon flies back up, but only the last one carries the callback, which
				// destroys the balloons and builds a fresh set with the options just chosen.
				for (var i = 0; i < _balloonsCount; i++)
					_balloonsList[i].MoveUp(_spawnPoint,
						i == _balloonsCount - 1
							? delegate
							{
								Finish();
								Init();
							}
							: (Action) null);
			});

			PopUps.Add(FindMaxMinSettings);
		}

		private void CreateBalloons()
		{
			// Dividing by count + 1 leaves equal gaps at both edges. Width 1000 with 4 balloons
			// gives 200, so the x positions are -300, -100, 100 and 300.
			var widthPerBalloon = (float) Screen.width/(_balloonsCount + 1);

			for (var i = 0; i < _balloonsCount; i++)
			{
				var newBall = (Balloon) Instantiate(BalloonPrefab);
				newBall.transform.parent = BalloonsContainer;
				newBall.transform.localPosition = new Vector2(widthPerBalloon*(i + 1) - Screen.width*0.5f, _spawnPoint);
				newBall.gameObject.SetActive(true);

				_balloonsList.Add(newBall);
			}
		}

		/// <summary>
		/// Обработка анимации начала раунда
		/// </summary>
		private void ShowBalloons()
		{
			_correctAnswerTapped = false;

			_numbersList.Clear();
			_randomNumbers.Clear();

			// Генерация случайных не повторяющихся чисел
			for (var j = 1; j <= _maxRandomNumber; j++)
				_randomNumbers.Add(j);

			_randomNumbers.Shuffle();

			// k is incremented before use, so pool index 0 is skipped and k doubles as the sprite
			// number starting at 1. The pool must hold more than _balloonsCount entries: a range
			// of 10 gives 10 numbers, enough for at most 9 balloons.
			var k = 0;
			foreach (var balloon in _balloonsList)
			{
				k++;
				var currentBalloon = balloon;
				SetBalloon(balloon, _randomNumbers[k], k);
				// After the slow descent to the top point, Loop gets the balloon's current height
				// and -_bottomPoint, which is 100 on a 1000 pixel screen.
				balloon.MoveDown(_spawnPoint, _topPoint, _moveDownSlow, true, delegate { currentBalloon.Loop(currentBalloon.transform.localPosition.y, -_bottomPoint); });
			}
		}

		private void SetBalloon(Balloon balloon, int number, int sprite)
		{
			// _numbersList must hold exactly this round's numbers, because TappedWrongBalloon
			// compares taps against it.
			_numbersList.Add(number);
			balloon.gameObject.SetActive(true);
			balloon.SetBallon(number, sprite, CheckNumber);
		}

		/// <summary>
		/// Проверка нажатия на шарик
		/// </summary>
		private void CheckNumber(Balloon balloon, int number)
		{
			// Отсекаем повторное нажатие после победы до конца раунда
			if (_correctAnswerTapped)
				return;

			if (TappedWrongBalloon(number))
			{
				// Если нажато неверное число
				Application.AppMediaPlayer.PlaySound(MediaPlayer.Incorrect + UnityEngine.Random.Range(1, IncorrectSoundsMax));
				_passedLevels = 0;
				// Only the tapped balloon drops out quickly; the others keep looping and the round
				// goes on.
				balloon.MoveDown(balloon.transform.localPosition.y, _wrongPoint, _moveDownQuick);
			}
			else
			{
				// Если нажато верное число
				_correctAnswerTapped = true;

				Application.AppMediaPlayer.PlaySound(MediaPlayer.Correct + UnityEngine.Random.Range(1, CorrectSoundsMax));

				// The counter is reset only by the prize callback, a wrong tap or Finish.
				_passedLevels++;
				if (_passedLevels == PassLevelsToPrize)
					PrizePrefab.ShowPrize(delegate { _passedLevels = 0; });

				for (var i = 0; i < _balloonsCount; i++)
				{
					// The last balloon's arrival calls ShowBalloons, which reuses the same
					// balloons with new numbers.
					_balloonsList[i].MoveUp(_spawnPoint,
						i == _balloonsCount - 1
							? ShowBalloons
							: (Action) null);
				}
			}
		}

		/// <summary>
		/// Проверка на максимальность или минимальность
		/// </summary>
		private bool TappedWrongBalloon(int number)
		{
			// _numbersList must not be empty. The numbers are distinct, so with 3, 7 and 5 only 7
			// counts as right in Max mode and only 3 in Min mode.
			var max = _numbersList[0];

			for (var i = 1; i < _numbersList.Count; i++)
			{
				if(_numbersList[i] > max)
					max = _numbersList[i];
			}

			var min = _numbersList[0];

			for (var i = 1; i < _numbersList.Count; i++)
			{
				if (_numbersList[i] < min)
					min = _numbersList[i];
			}

			return _gameType == GameType.Max ? number < max : number > min;
		}
	}
}

/*
 * Runs a memory game where clouds in a grid hide numbers that come in pairs. Init reads the grid
 * size from the app options, then creates and places the clouds, then shuffles them and gives each
 * consecutive pair a shared number, with CheckClouds as their tap callback. CheckClouds keeps up
 * to two clouds revealed and removes a matched pair from the active list. When that list is empty
 * it starts ShowSun, which shows one of three rotating suns after a delay. Tapping the sun or
 * closing the settings runs Finish and then Init for a new round; leaving the page also resets the
 * sun counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Pages;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using Assets.Scripts.Pages.FindMatch;
using Assets.Scripts.Pages.Settings;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Pages
{
    public class MemoryPage : PageBase
    {
        /// <summary>
        /// Lower bound of the pair numbers; it is also the value the probe in GenerateNumbers wraps
        /// back to.
        /// </summary>
        private const int MinNumber = 0;
        /// <summary>
        /// Random.Next excludes this bound, so a drawn start is 0..9. The probe in GenerateNumbers
        /// can still step up to 10 before it wraps, so a round can use up to 11 distinct values,
        /// 0..10.
        /// </summary>
        private const int MaxNumber = 10;
        /// <summary>
        /// Clouds and suns are fitted into 80% of the screen width and height, e.g. 800x640 on a
        /// 1000x800 screen.
        /// </summary>
        private const float WorkAreaCoef = 0.8f;
        /// <summary>
        /// Divisor that turns the work area into the sun scale; see ShowSun.
        /// </summary>
        private const float SunsLocalScaleCoef = 300f;
        /// <summary>
        /// Half factor used to centre each cloud in its cell and the whole grid on the container
        /// origin.
        /// </summary>
        private const float CloudPosCoef = 0.5f;
        /// <summary>
        /// Resource prefix; ShowSun appends the sun index and "_bg" or "_fg".
        /// </summary>
        private const string SunsPath = "Graphics/FindMatch/sun";

        public Cloud CloudPrefab;
        public Transform CloudsContainer;
        public GameObject ButtonBack;
        public GameObject SunsContainer;
        public UIButtonSimple SunsClickListener;
        public UIButtonLockable ButtonSettings;
        public FindMatchSettings MemorySettings;
        public List<UITexture> SunList = new List<UITexture>();

        /// <summary>
        /// Clouds not yet matched. A matched pair is removed, so an empty list means the round is
        /// won. Finish destroys whatever is still in it.
        /// </summary>
        private readonly List<Cloud> _cloudsList = new List<Cloud>();
        /// <summary>
        /// Unscaled cloud size, used to fit one cloud into one grid cell.
        /// </summary>
        private readonly Vector2 _cloudSize = new Vector2(140f, 118f);
        /// <summary>
        /// Holds zero, one or two clouds whose number is currently shown.
        /// </summary>
        private List<Cloud> _visibleTextOnClouds;
        private System.Random _random;
        private int _cloudsCountHorizontally;
        private int _cloudsCountVertically;
        /// <summary>
        /// Which sun the next win shows: incremented on each win, used as 1..3 in ShowSun, then set
        /// back to 0.
        /// </summary>
        private int _sunsIndex;

        /// <summary>
        /// Раздел если открыли страницу
        /// </summary>
        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            Application.AppMediaPlayer.PlaySound(MediaPlayer.FindMatch);
            FlurryAgent.Instance.logEvent("MemoryActivity");
            // Init rebuilds the grid from the current options on every visit.
            Init();
        }

        /// <summary>
        /// Вызывается после завершения Out-навигации
        /// </summary>
        public override void OnNavigatedFromCompleted()
        {
            base.OnNavigatedFromCompleted();
            // Only leaving the page resets the sun counter; restarts from the sun or from settings
            // keep it.
            Finish(true);
        }

        protected override void Start()
        {
            base.Start();

            // Start runs once per component, so these handlers are not added again on each visit.
            ButtonSettings.Click += ShowSettings;
            SunsClickListener.Click += OnSunClick;
        }

        private void Init()
        {
            _random = new System.Random();
            _visibleTextOnClouds = new List<Cloud>();

            // SetSize must run first because CreateClouds divides by the counts, and
            // GenerateNumbers needs the clouds CreateClouds adds.
            SetSize();
            CreateClouds();
            GenerateNumbers();

        }

        private void Finish(bool resetSunsCounter = false)
        {
            Application.AppMediaPlayer.StopAllSounds();
            // Also ends a pending ShowSun and any RotateSun loops.
            StopAllCoroutines();
            if (resetSunsCounter)
            {
                _sunsIndex = 0;
            }
            foreach (Cloud cloud in _cloudsList)
            {
                // Only unmatched clouds are still in the list, so only those are destroyed here.
                Destroy(cloud.gameObject);
            }
            _cloudsList.Clear();
            SetBtnsVisible(true);
            // Hiding the container also makes RotateSun loops exit.
            SunsContainer.SetActive(false);
        }

        private void SetSize()
        {
            // An option value outside these five cases leaves the counts as they were.
            switch (Application.AppOptions.FindMatchSize)
            {
                case EnumFindMatchSize.Size3X2:
                    {
                        _cloudsCountHorizontally = 3;
                        _cloudsCountVertically = 2;
                        break;
                    }
                case EnumFindMatchSize.Size4X2:
                    {
                        _cloudsCountHorizontally = 4;
                        _cloudsCountVertically = 2;
                        break;
                    }
                case EnumFindMatchSize.Size4X3:
                    {
                        _cloudsCountHorizontally = 4;
                        _cloudsCountVertically = 3;
                        break;
                    }
                case EnumFindMatchSize.Size4X4:
                    {
                        _cloudsCountHorizontally = 4;
                        _cloudsCountVertically = 4;
                        break;
                    }
                case EnumFindMatchSize.Size5X4:
                    {
                        _cloudsCountHorizontally = 5;
                        _cloudsCountVertically = 4;
                        break;
                    }
            }
        }

        private void CreateClouds()
        {
            // Example: 1000x800 screen at 4x2 gives a work area of 800x640 and cells of 200x320.
            float workWidth = Screen.width * WorkAreaCoef;
            float workHeight = Screen.height * WorkAreaCoef;
            float cellWidth = workWidth / _cloudsCountHorizontally;
            float cellHeight = workHeight / _cloudsCountVertically;

            // Keeps the cloud's aspect ratio and fits the tighter side: min(200/140, 320/118) =
            // min(1.43, 2.71) = 1.43.
            var scale = Mathf.Min(cellWidth / _cloudSize.x, cellHeight / _cloudSize.y);

            for (int i = 0; i < _cloudsCountHorizontally; ++i)
            {
                // Cell centre shifted so the grid is centred on 0: with the numbers above, i=0
                // gives 0+100-400 = -300 and i=3 gives 300.
                var posX = cellWidth * i + cellWidth * CloudPosCoef - workWidth * CloudPosCoef;

                for (int j = 0; j < _cloudsCountVertically; ++j)
                {
                    var cloud = (Cloud)Instantiate(CloudPrefab);
                    cloud.transform.parent = CloudsContainer;
                    cloud.transform.localScale = Vector2.one * scale;

                    // Same centring vertically: j=0 gives 0-320+160 = -160, and j=1 gives 160.
                    var posY = cellHeight * j - workHeight * CloudPosCoef + cellHeight * CloudPosCoef;
                    cloud.transform.localPosition = new Vector2(posX, posY);

                    _cloudsList.Add(cloud);
                }
            }
        }

        private void GenerateNumbers()
        {
            // The list is built column by column. Shuffling makes the consecutive entries paired
            // below land in random grid cells.
            _cloudsList.Shuffle();
            // Every offered size has an even cell count, e.g. 3x2 gives 3 pairs and 5x4 gives 10.
            int countPairs = _cloudsCountHorizontally * _cloudsCountVertically / 2;
            List<int> availableNumbers = new List<int>();
            _visibleTextOnClouds.Clear();
            for (int i = 0; i < countPairs; i++)
            {
                int rand = _random.Next(MinNumber, MaxNumber);
                int number = rand;
                // Linear probing: step upward from the drawn value until an unused number is
                // found, so pairs in one round have distinct numbers.
                while (availableNumbers.Contains(number))
                {
                    number++;
                    if (number > MaxNumber)   // wrap around to the start of the range
                    {
                        number = MinNumber;
                    }
                    // Coming back to the start value means every number in the range is taken; the
                    // duplicate is then used as is.
                    if (number == rand)       // every number in the range is taken
                    {
                        break;
                    }
                }
                availableNumbers.Add(number);

                // Entries 2i and 2i+1 form pair i; each cloud's Pair points to the other.
                var cloud1 = _cloudsList[i * 2];
                var cloud2 = _cloudsList[i * 2 + 1];
                cloud1.Pair = cloud2;
                cloud2.Pair = cloud1;

                cloud1.SetCloud(number, CheckClouds);
                cloud2.SetCloud(number, CheckClouds);
            }
        }

        private void CheckClouds(Cloud currentCloud, int number)
        {
            // Two clouds shown means the last two taps did not match. Both are hidden and this tap
            // starts a new attempt.
            if (_visibleTextOnClouds.Count >= 2)
            {
                foreach (Cloud cloud in _visibleTextOnClouds) // visible = false for pair numbers
                {
                    cloud.SetLabel(false);
                }
                _visibleTextOnClouds.Clear();
                _visibleTextOnClouds.Add(currentCloud);
                currentCloud.SetLabel(true);
            }
            else if (_visibleTextOnClouds.Count == 1)
            {
                // Tapping the already revealed cloud again is ignored, so it cannot pair with
                // itself.
                if (currentCloud == _visibleTextOnClouds[0])
                {
                    return;
                }
                _visibleTextOnClouds.Add(currentCloud);
                currentCloud.SetLabel(true);

                // Match: the list is emptied, so the next tap starts fresh. Both clouds leave
                // _cloudsList and show lightning.
                if (_visibleTextOnClouds[0].Pair == currentCloud)
                {
                    _visibleTextOnClouds.Clear();
                    _cloudsList.Remove(currentCloud);
                    _cloudsList.Remove(currentCloud.Pair);
                    currentCloud.ShowLightning();
                    currentCloud.Pair.ShowLightning();
                    // The last pair was matched: advance the sun counter and show the reward.
                    if (_cloudsList.Count == 0)
                    {
                        _sunsIndex++;
                        StartCoroutine(ShowSun());
                    }
                }
            }
            else
            {
                // No cloud shown: this is the first cloud of an attempt.
                _visibleTextOnClouds.Add(currentCloud);
                currentCloud.SetLabel(true);
            }
        }

        private void SetBtnsVisible(bool enable)
        {
            ButtonBack.SetActive(enable);
            ButtonSettings.gameObject.SetActive(enable);
        }

        IEnumerator ShowSun()
        {
            // The delay lets the last lightning play before the sun appears.
            yield return new WaitForSeconds(1.5f);
            Application.AppMediaPlayer.PlaySound(MediaPlayer.MagicBell, false);
            SetBtnsVisible(false);
            SunsContainer.SetActive(true);
            foreach (UITexture sun in SunList)
            {
                // Example: a 1000x800 screen gives min(800/300, 640/300) = 2.13 for every sun.
                sun.transform.localScale = Vector2.one *
                                           Mathf.Min((Screen.width * WorkAreaCoef) / SunsLocalScaleCoef,
                                                     (Screen.height * WorkAreaCoef) / SunsLocalScaleCoef);
            }
            // Requires at least two entries in SunList: index 0 is the back layer and index 1 the
            // front layer.
            SunList[0].mainTexture = Resources.Load(SunsPath + _sunsIndex + "_bg") as Texture;
            SunList[1].mainTexture = Resources.Load(SunsPath + _sunsIndex + "_fg") as Texture;

            // Each sun spins differently, e.g. sun 1 turns only its back at -10 degrees per
            // second, sun 3 turns both layers at 60 in opposite directions.
            switch (_sunsIndex)
            {
                case 1:
                    {
                        StartCoroutine(RotateSun(SunList[0].transform, -10));
                        SunList[1].transform.localRotation = Quaternion.identity;
                        break;
                    }
                case 2:
                    {
                        StartCoroutine(RotateSun(SunList[0].transform, -5));
                        StartCoroutine(RotateSun(SunList[1].transform, 5));
                        break;
                    }
                case 3:
                    {
                        StartCoroutine(RotateSun(SunList[0].transform, -60));
                        StartCoroutine(RotateSun(SunList[1].transform, 60));
                        break;
                    }
            }
            // After sun 3 the counter goes back to 0, so the next win shows sun 1 again.
            if (_sunsIndex > 2)
            {
                _sunsIndex = 0;
            }
        }
        IEnumerator RotateSun(Transform tr, int speed)
        {
            // Rotates by speed degrees per second around Z, once per frame, until the sun
            // container is hidden.
            while (SunsContainer.activeSelf)
            {
                tr.Rotate(0, 0, speed * Time.deltaTime);
                yield return null;
            }
        }
        private void ShowSettings(object sender, EventArgs e)
        {
            // The callback rebuilds the round with the new options, keeping the sun counter.
            MemorySettings.OpenSettings(() =>
                                              {
                                                  Finish();
                                                  Init();
                                              });
            PopUps.Add(MemorySettings);
        }

        private void OnSunClick(object sender, EventArgs e)
        {
            // Starts a new round; the sun counter is kept, so the next win shows the next sun.
            Finish();
            Init();
        }
    }
}

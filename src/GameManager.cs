/*
 * Runs one play session of a runner game. Start and Reset prepare the road, pickups, missions and
 * UI. Update then ramps Time.timeScale through _gameSpeed, counts down the double-score timer and
 * refreshes the tuning readouts each frame. Other scripts reach it through the static instance to
 * add score, break obstacles, end the run or revive. GameOver and RestartGame both divert to the
 * chest screen while _gotChest is set. _paused and _mainMenu together decide whether Update drives
 * the time scale or freezes it at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public float _switchSpeed;
    public float _baseAngle;
    public float _speed;
    public float _time;
    public float _gameSpeed;
    public float _gameSpeedUp;
    public float _objectSpawnTime;
    public float _doubleScoreTime;
    public int _meter;
    public int _score;
    public int _coins;
    private int _highScore;
    private int _pocketStarDuration;
    [SerializeField] private Text debug;
    [SerializeField] private Text _sensitivityText;
    [SerializeField] private Text _switchSpeedText;
    [SerializeField] private Text _speedText;
    [SerializeField] private Text _speedUpText;
    [SerializeField] private Text _gameSpeedText;
    [SerializeField] private Text _spawnTimeText;
    [SerializeField] private Text _scoreText;
    [SerializeField] private Text _highScoreText;
    [SerializeField] private Text _coinsText;
    [SerializeField] public bool _paused;
    [SerializeField] public bool _mainMenu = true;
    [SerializeField] public bool _gotChest;
    [SerializeField] public bool _doubleScore;
    [SerializeField] private GameObject _reachLevel5;
    [SerializeField] private GameObject _gameOverWindow;
    [SerializeField] private GameObject _reviveWindow;
    [SerializeField] private GameObject _chestWindow;
    [SerializeField] private GameObject _gameUI;
    [SerializeField] private GameObject _chestCamera;
    [SerializeField] private GameObject _mainCamera;
    [SerializeField] private GameObject _doubleScoreSliderObj;
    [SerializeField] private GameObject _playerObj;
    [SerializeField] private GameObject _giftButton;
    [SerializeField] private GameObject _starBoostButton;
    [SerializeField] private GameObject _tutorial;
    [SerializeField] private GameObject _countdownResume;
    [SerializeField] private GameObject _countdownRevive;
    [SerializeField] private GameObject _levelUp;
    [SerializeField] private GameObject _doubleScoreText;
    [SerializeField] GameObject[] _closeOnPause;
    [SerializeField] GameObject[] _openOnPause;
    [SerializeField] private PoolManager[] _roadObjects;
    [SerializeField] private PoolManager _break;
    [SerializeField] private PlayerControl _player;
    [SerializeField] private Transform[] _randomPickup;
    [SerializeField] private Slider _hiScoreSlider;
    [SerializeField] private Image _doubleScoreSlider;
    [SerializeField] private MissionManager _missions;
    [SerializeField] private FBScripts _fb;
    [SerializeField] private ChartboostManager _chartboost;
    [SerializeField] private WorldScores _worldScore;
    public int _requiredPlaster = 1;

    public static GameManager instance;

    private void Awake()
    {
        // Set in Awake so other scripts can use GameManager.instance from their own Start; a
        // GameManager that awakes later replaces it.
        instance = this;
    }

    // Start is called before the first frame update
    private void Start()
    {
        RoadManager.instance.Straight();
        // Reset switches _gameUI and _playerObj on, so they are switched off after it to open on
        // the menu rather than in a run.
        Reset();
        _gameUI.SetActive(false);
        _playerObj.SetActive(false);
        AdsManager.instance.ShowInterstitial();
        _giftButton.SetActive(AdsManager.instance.HasRewarded());

        AudioManager.instance.SetBG("bgmusic");
    }

    /// <summary>
    /// Clears run counters, reloads cached upgrades and the high score, disables pooled road
    /// objects and scatters pickups; runs on Start and on each completed RestartGame.
    /// </summary>
    private void Reset()
    {
        AudioManager.instance.SetBG("bgmusic");
        _time = 0;
        _meter = 0;
        _score = 0;
        _coins = 0;
        _gameSpeed = 1.3f;
        _paused = false;
        _gotChest = false;

        _starBoostButton.SetActive(CachedData.instance.STARBOOST > 0);
        _pocketStarDuration = CachedData.instance.POCKETSTAR;

        _missions.ResetOneGameMission();
        _missions._canProgress = true;

        _mainCamera.SetActive(true);
        _chestCamera.SetActive(false);

        for (int i = 0; i < _roadObjects.Length; i++)
        {
            _roadObjects[i].DisableAll();
        }

        for (int i = 0; i < _randomPickup.Length; i++)
        {
            // Integer Random.Range excludes its upper bound, so x is -1, 0 or 1 and z runs from
            // 200 to 1999.
            int x = Random.Range(-1, 2);
            int z = Random.Range(200, 2000);
            _randomPickup[i].SetX(x);
            _randomPickup[i].SetZ(z);
            _randomPickup[i].gameObject.SetActive(true);
        }

        _highScore = CachedData.instance.HISCORE;
        _highScoreText.text = "Hi Score " + _highScore;
        _hiScoreSlider.gameObject.SetActive(false);
        _player.Reset();
        // The revive cost starts again at one plaster each run.
        _requiredPlaster = 1;
        _scoreText.text = string.Empty + _score;

        _gameUI.SetActive(true);
        _playerObj.SetActive(true);
    }

    public void ResetGameSpeed()
    {
        // Lower than the 1.3 start value that Reset and the pause methods use.
        _gameSpeed = 1.0f;
    }

    private void Update()
    {
        // Used only for the readout; for example, a _baseAngle of 0.25 displays 0.75.
        float sensitivity = 1 - _baseAngle;
        if (!_mainMenu)
        {
            // Unscaled, so the run clock counts real seconds whatever _gameSpeed is, and it keeps
            // counting while paused.
            _time += Time.unscaledDeltaTime;
        }
        if (!_paused)
        {
            if (!_mainMenu)
            {
                // The ramp uses unscaled time so the speed-up does not feed on itself. From 1.3
                // with _gameSpeedUp 0.01, it reaches the 2.2 cap after about 90 real seconds of
                // unpaused play.
                if (_gameSpeed < 2.2f)
                {
                    _gameSpeed += Time.unscaledDeltaTime * _gameSpeedUp;
                }
                else
                {
                    _gameSpeed = 2.2f;
                }

                // On the main menu with no pause, timeScale is left at whatever PauseResume,
                // GameOver or RestartGame last set.
                Time.timeScale = _gameSpeed;
            }
        }
        else
        {
            Time.timeScale = 0;

        }

        _sensitivityText.text = string.Empty + sensitivity;
        _switchSpeedText.text = string.Empty + _switchSpeed;
        _speedText.text = string.Empty + _speed;
        _gameSpeedText.text = string.Empty + _gameSpeed;
        _speedUpText.text = string.Empty + _gameSpeedUp;
        _spawnTimeText.text = "Object spawn every " + _objectSpawnTime + " seconds";
        debug.text = string.Empty + _meter + " Meter";
        _coinsText.text = string.Empty + _coins;

        if (Input.GetButtonDown("Jump"))
        {
            PauseResume();
        }

        DoubleScoreTimer();
    }

    /// <summary>
    /// While time remains, keeps _doubleScore on, shows the bar and drains the timer. The bar fill
    /// is the remaining time over the pocket-star duration cached in Reset, so 4 of 10 seconds
    /// gives 0.4.
    /// </summary>
    private void DoubleScoreTimer()
    {
        if (_doubleScoreTime > 0)
        {
            _doubleScore = true;
            _doubleScoreSlider.fillAmount = _doubleScoreTime / _pocketStarDuration;

            _doubleScoreSliderObj.SetActive(true);
            _doubleScoreText.SetActive(true);

            // Skips the drain while paused, because pausing sets timeScale to 0. Otherwise it
            // drains in real seconds regardless of game speed.
            if (Time.timeScale != 0)
            {
                _doubleScoreTime -= Time.unscaledDeltaTime;
            }

            // Checked after the drain so the bar and label hide on the same frame the time runs
            // out.
            if (_doubleScoreTime <= 0)
            {
                _doubleScore = false;
                _doubleScoreSliderObj.SetActive(false);
                _doubleScoreText.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With a chest pending, this call only opens the chest screen and returns. The next call
    /// submits the score, shows the tutorial once and resets into menu mode.
    /// </summary>
    public void RestartGame()
    {
        if (_gotChest)
        {
            OpenChestIfGot();
            _gotChest = false;
            return;
        }

        SubmitScore();
        ActivateTutorial();

        _mainMenu = true;
        _paused = false;

        _doubleScoreTime = 0;
        _doubleScore = false;
        _doubleScoreSliderObj.SetActive(false);

        Time.timeScale = 1;
        // Keeps the device awake during play; GameOver and the pause methods set a 30 second
        // timeout instead.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Reset();
    }

    private void ActivateTutorial()
    {
        CachedData cache = CachedData.instance;
        if (cache.SHOWEDTUTORIAL == 0)
        {
            _tutorial.SetActive(true);
            cache.SetTutorial(1);
        }
    }

    public void AddScore(int points)
    {
        // Each active doubler multiplies by two: 5 points with a pocket star running and the
        // bought DOUBLESCORE flag become 20. Missions receive the multiplied value.
        int finalScore = points;
        if (_doubleScore)
            finalScore *= 2;
        if (CachedData.instance.DOUBLESCORE == 1)
            finalScore *= 2;
        _score += finalScore;
        MissionManager.instance.SetMission(4, 3, finalScore);
        MissionManager.instance.SetMission(7, 2, finalScore);
        MissionManager.instance.SetMission(15, 1, finalScore);
        MissionManager.instance.SetMission(17, 1, finalScore);
        MissionManager.instance.SetMission(20, 1, finalScore);
        MissionManager.instance.SetMission(25, 2, finalScore);
        MissionManager.instance.SetMission(26, 2, finalScore);
        // A new best is written to the cache at once, not at game over.
        if (_score > _highScore)
        {
            _highScore = _score;
            _hiScoreSlider.value = 1;
            _hiScoreSlider.gameObject.SetActive(false);
            CachedData.instance.SetHiScore(_highScore);
            _scoreText.text = string.Empty + _score;
            MissionManager.instance.SetMission(16, 1, 1);
        }
        // Also true right after a new best, because _highScore now equals _score, which sets the
        // bar value to 1.
        if (_score <= _highScore)
        {
            _hiScoreSlider.value = (float)_score / _highScore;
            _scoreText.text = string.Empty + _score;
        }

        ScoreCompare.instance._myScore = _score;
    }

    public void OpenChestIfGot()
    {
        if (_gotChest)
        {
            ChestMenu();
        }
    }

    /// <summary>
    /// Switches to the chest camera and hides the player. Setting _mainMenu stops Update from
    /// driving the time scale and the run clock.
    /// </summary>
    public void ChestMenu()
    {
        _chestWindow.SetActive(true);

        _chestCamera.SetActive(true);
        _mainCamera.SetActive(false);

        _gotChest = false;
        _playerObj.SetActive(false);
        _mainMenu = true;
    }

    /// <summary>
    /// ChestMenu clears _gotChest, so after a chest diversion a second call is what shows the
    /// game-over window.
    /// </summary>
    public void GameOver()
    {
        if (_gotChest)
        {
            ChestMenu();
            return;
        }

        RoadManager.instance.Straight();

        SubmitScore();

        // Restores normal time for the menus; Reset raises _gameSpeed back to 1.3 on the next run.
        Time.timeScale = 1;
        _gameSpeed = 1;
        _paused = false;
        _mainMenu = true;
        _player._flagDead = false;
        WindowManager.instance.OpenWindow(_gameOverWindow);
        _giftButton.SetActive(AdsManager.instance.HasRewarded());

        _gameUI.SetActive(false);
        _playerObj.SetActive(false);

        AdsManager.instance.ShowInterstitial();
        Debug.Log("ShowInterstitial");
        // Screen.sleepTimeout is in seconds, so the device may dim after 30 idle seconds while in
        // menus.
        Screen.sleepTimeout = 30;
        AudioManager.instance.SetBG("bgmusic");

        for (int i = 0; i < _roadObjects.Length; i++)
        {
            _roadObjects[i].DisableAll();
        }
    }

    public void UseStarBoost()
    {
        CachedData.instance.SetStarBoost(-1);
        AudioManager.instance.Play("soda");
        // The duration is read from the cache here, while the bar divides by the
        // _pocketStarDuration captured in Reset.
        instance._doubleScoreTime = CachedData.instance.POCKETSTAR;
    }

    public void ReviveWindow()
    {
        _reviveWindow.SetActive(true);
        _gameUI.SetActive(false);
        StartCoroutine(CountdownClose());
    }
    /// <summary>
    /// Each frame while the revive window is visible, hides the countdown and level-up objects so
    /// they stay off. The loop ends once the window is closed.
    /// </summary>
    IEnumerator CountdownClose()
    {
        while (_reviveWindow.gameObject.activeInHierarchy)
        {
            _countdownResume.SetActive(false);
            _countdownRevive.SetActive(false);
            _levelUp.SetActive(false);
            yield return null;
        }
    }
    /// <summary>
    /// The cost doubles after each revive in a run (1, then 2, then 4 plasters). With too few
    /// plasters stored, nothing changes and the window stays open.
    /// </summary>
    public void Revive()
    {
        if (_requiredPlaster <= CachedData.instance.REVIVE)
        {
            _paused = false;
            _reviveWindow.SetActive(false);
            PlayerControl.instance._flagDead = false;
            MissionManager.instance.SetMission(7, 3, _requiredPlaster);
            CachedData.instance.SetRevive(-1 * _requiredPlaster);
            _requiredPlaster *= 2;
            _gameUI.SetActive(true);
            _playerObj.SetActive(true);
        }
    }

    /// <summary>
    /// Both paths pool the break effect at pos and hide obj; only the invincible case also reports
    /// mission progress.
    /// </summary>
    public void BreakIt(GameObject obj, Vector3 pos)
    {
        if (PlayerControl.instance._flagInvincible || PlayerControl.instance._flagHelmet)
        {
            if (PlayerControl.instance._flagInvincible)
            {
                MissionManager.instance.SetMission(11, 1, 1);
            }
            _break.Pool(pos);
            obj.SetActive(false);
        }
        else
        {
            _break.Pool(pos);
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Needs MISSIONLEVEL of at least 3, at least two warp stones and an _fb login. Without the
    /// login it starts one instead. With too few warp stones it does nothing.
    /// </summary>
    public void GotoMultiplayer()
    {
        if (CachedData.instance.MISSIONLEVEL >= 3)
        {
            if (CachedData.instance.WARPSTONE >= 2)
            {
                if (_fb.IsLogged())
                {
                    WarpStone.instance.SetTime();
                    LoadingSceneManager.instance.Load("Launcher");
                    Screen.sleepTimeout = SleepTimeout.NeverSleep;
                }
                else
                {
                    _fb.Login();
                }
            }
        }
        else
        {
            _reachLevel5.SetActive(true);
        }
    }

    /// <summary>
    /// Clamped to 0..1, so 0.9 plus 0.2 stays at 1.
    /// </summary>
    public void SetBaseAngle(float amount)
    {
        _baseAngle += amount;
        if (_baseAngle < 0)
            _baseAngle = 0;
        if (_baseAngle > 1)
            _baseAngle = 1;
    }

    public void SetSwitchSpeed(float amount)
    {
        _switchSpeed += amount;
    }

    public void SetSpeed(float amount)
    {
        _speed += amount;
        _speedText.text = string.Empty + _speed;
    }

    public void SetSpeedUpRate(float amount)
    {
        // Floored at zero so repeated negative steps cannot make the ramp run backwards.
        _gameSpeedUp += amount;
        if (_gameSpeedUp < 0)
            _gameSpeedUp = 0;
    }

    public void SetSpawnRate(float amount)
    {
        // Floored at zero, like the speed-up rate.
        _objectSpawnTime += amount;
        if (_objectSpawnTime < 0)
            _objectSpawnTime = 0;
    }

    /// <summary>
    /// Posts to _fb only when logged in and above the cached FBSCORE, then caches that score. The
    /// world score is posted whenever a non-empty FBNAME is cached, whatever the score.
    /// </summary>
    public void SubmitScore()
    {
        CachedData cache = CachedData.instance;

        if (_fb.IsLogged() && _score > cache.FBSCORE)
        {
            if (_score > 0)
            {
                _fb.PostScore(_score);
            }

            cache.SetFBScore(_score);
        }

        if (cache.FBNAME.Length > 0)
        {
            _worldScore.PostCurrentScore();
        }
    }

    public void PostScore()
    {
        _fb.PostScore(20);
    }

    /// <summary>
    /// Toggles _paused; when paused, Update sets timeScale to 0 on the next frame. In menu mode
    /// Update never sets timeScale after unpausing, so 1.3 is applied here directly.
    /// </summary>
    public void PauseResume()
    {
        Debug.Log(_paused.ToString());
        _paused = !_paused;
        if (_paused)
            Screen.sleepTimeout = 30;
        else
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Debug.Log(_paused.ToString());

        if (_mainMenu)
        {
            _gameSpeed = 1.3f;
            Time.timeScale = _gameSpeed;
        }
    }

    /// <summary>
    /// Performs only the pausing half of PauseResume, so repeated calls leave the state unchanged.
    /// </summary>
    public void PauseOnly()
    {
        _paused = true;
        Screen.sleepTimeout = 30;
        Debug.Log(_paused.ToString());

        if (_mainMenu)
        {
            _gameSpeed = 1.3f;
            Time.timeScale = _gameSpeed;
        }
    }
    /// <summary>
    /// Performs only the resuming half of PauseResume, without toggling.
    /// </summary>
    public void ResumeOnly()
    {
        _paused = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Debug.Log(_paused.ToString());

        if (_mainMenu)
        {
            _gameSpeed = 1.3f;
            Time.timeScale = _gameSpeed;
        }
    }

    /// <summary>
    /// Acts only during a running, unpaused game: it swaps the pause UI sets, pauses through
    /// PauseResume and opens the mission list.
    /// </summary>
    public void OnForcePause()
    {
        if (!_mainMenu)
        {
            if (!_paused)
            {
                for (int i = 0; i < _closeOnPause.Length; i++)
                {
                    _closeOnPause[i].SetActive(false);
                }
                for (int i = 0; i < _openOnPause.Length; i++)
                {
                    _openOnPause[i].SetActive(true);
                }
                PauseResume();
                MissionManager.instance.MissionList();
            }
        }
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            OnForcePause();
        }
    }
}

/*
 * Keeps the game's saved counters, flags and two profile strings in public fields, loading each
 * from PlayerPrefs in Awake and exposing the component through the static instance. Every setter
 * updates its field and at once writes the same value back under a fixed key, so the field and the
 * stored entry match as long as changes go through the setters. After loading, SetDefaults lifts a
 * few values up to minimum floors and saves them, and Start runs it a second time. Reading
 * instance before this Awake has run yields null.
 */
using UnityEngine;

public class CachedData : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; if several CachedData components exist, the one whose Awake runs last is
    /// the one everyone reaches.
    /// </summary>
    public static CachedData instance;

    /// <summary>
    /// Each int mirrors the PlayerPrefs entry under the matching key string below. Assigning a
    /// field directly changes only the in-memory copy, and the next Awake reloads the old stored
    /// value.
    /// </summary>
    public int REVIVE;
    public int COINS;
    public int DAILYREWARD;
    public int RATED;
    public int LAUNCHCOUNT;
    public int WARPSTONE;
    public int BRITISH;
    public int GERMANIST;
    public int SCREW;
    public int STARBOOST;
    public int HELMET;
    public int HISCORE;
    public int ADTYPE;
    public int DAY;
    public int DAILYNOTIFICATION;
    public int DAILYREWARDNOTIFICATION;
    public int FBSCORE;
    public int MAXSTONE;
    public int DOUBLESCORE;
    public int NOTIFICATIONOFF;
    public int SHOWEDTUTORIAL;
    public int CHARACTER;
    public int MISSIONLEVEL;
    public int EARNEDMISSION1;
    public int EARNEDMISSION2;
    public int EARNEDMISSION3;
    public int POCKETSTAR;
    public int MAGNET;
    public int CAN;
    public int HELMETDURATION;
    public int REDBOY;
    public int BLUEBOY;
    public int PINKGIRL;
    public int YELLOWGIRL;

    /// <summary>
    /// Mirrors of the two string entries, loaded and saved the same way as the ints.
    /// </summary>
    public string FBID;
    public string FBNAME;

    [SerializeField]
    private PushNotificationManager	_pushNotificationManager;

    /// <summary>
    /// PlayerPrefs key names. Renaming one leaves data saved under the old name unread, and the
    /// field then loads as the default.
    /// </summary>
    private string _revive = "revive";
    private string _coins = "coins";
    private string _dailyReward = "dailyReward";
    private string _rated = "rated";
    private string _launchCount = "launchCount";
    public string _warpStone = "warpStone";
    private string _british = "british";
    private string _germanist = "germanist";
    private string _screw = "screw";
    private string _starBoost = "starBoost";
    private string _helmet = "helmet";
    private string _hiScore = "hiScore";
    private string _adtype = "adType";
    private string _day = "day";
    private string _dailyNotification = "dailyNotification";
    private string _dailyRewardNotification = "dailyRewardNotification";
    private string _fbScore = "fbScore";
    private string _maxStone = "maxStone";
    private string _doubleScore = "doubleScore";
    /// <summary>
    /// The key is "notification", but it stores NOTIFICATIONOFF.
    /// </summary>
    private string _notification = "notification";
    private string _showedTutorial = "showedTutorial";
    private string _character = "character";
    private string _missionLevel = "missionLevel";
    private string _earnMission1 = "earnMission1";
    private string _earnMission2 = "earnMission2";
    private string _earnMission3 = "earnMission3";
    private string _pocketStar = "pocketStar";
    private string _magnet = "magnet";
    private string _can = "can";
    private string _helmetDuration = "helmetDuration";
    private string _redBoy = "redBoy";
    private string _blueBoy = "blueBoy";
    private string _pinkGirl = "pinkGirl";
    private string _yellowGirl = "yellowGirl";
    private string _fbID = "fbID";
    private string _fbName = "fbName";

    void Awake()
    {
        instance = this;

        // GetInt returns 0 for a key that was never written, so on a first launch every int starts
        // at 0 until SetDefaults applies its floors.
        REVIVE = PlayerPrefs.GetInt(_revive);
        COINS = PlayerPrefs.GetInt(_coins);
        DAILYREWARD = PlayerPrefs.GetInt(_dailyReward);
        RATED = PlayerPrefs.GetInt(_rated);
        LAUNCHCOUNT = PlayerPrefs.GetInt(_launchCount);
        WARPSTONE = PlayerPrefs.GetInt(_warpStone);
        BRITISH = PlayerPrefs.GetInt(_british);
        GERMANIST = PlayerPrefs.GetInt(_germanist);
        SCREW = PlayerPrefs.GetInt(_screw);
        STARBOOST = PlayerPrefs.GetInt(_starBoost);
        HELMET = PlayerPrefs.GetInt(_helmet);
        HISCORE = PlayerPrefs.GetInt(_hiScore);
        ADTYPE = PlayerPrefs.GetInt(_adtype);
        DAY = PlayerPrefs.GetInt(_day);
        DAILYNOTIFICATION = PlayerPrefs.GetInt(_dailyNotification);
        DAILYREWARDNOTIFICATION = PlayerPrefs.GetInt(_dailyRewardNotification);
        FBSCORE = PlayerPrefs.GetInt(_fbScore);
        MAXSTONE = PlayerPrefs.GetInt(_maxStone);
        DOUBLESCORE = PlayerPrefs.GetInt(_doubleScore);
        NOTIFICATIONOFF = PlayerPrefs.GetInt(_notification);
        SHOWEDTUTORIAL = PlayerPrefs.GetInt(_showedTutorial);
        CHARACTER = PlayerPrefs.GetInt(_character);
        MISSIONLEVEL = PlayerPrefs.GetInt(_missionLevel);
        EARNEDMISSION1 = PlayerPrefs.GetInt(_earnMission1);
        EARNEDMISSION2 = PlayerPrefs.GetInt(_earnMission2);
        EARNEDMISSION3 = PlayerPrefs.GetInt(_earnMission3);
        POCKETSTAR = PlayerPrefs.GetInt(_pocketStar);
        MAGNET = PlayerPrefs.GetInt(_magnet);
        CAN = PlayerPrefs.GetInt(_can);
        HELMETDURATION = PlayerPrefs.GetInt(_helmetDuration);
        REDBOY = PlayerPrefs.GetInt(_redBoy);
        BLUEBOY = PlayerPrefs.GetInt(_blueBoy);
        PINKGIRL = PlayerPrefs.GetInt(_pinkGirl);
        YELLOWGIRL = PlayerPrefs.GetInt(_yellowGirl);

        // GetString returns its default when the key is absent.
        FBID = PlayerPrefs.GetString(_fbID);
        FBNAME = PlayerPrefs.GetString(_fbName);

        // Runs after all loads so the floors apply to the stored values, including the 0s a first
        // launch produces.
        SetDefaults();
    }

    void Start()
    {
        // Reapplies the floors to any of these values changed by calls made between Awake and
        // Start. With no such change, this pass writes the same values again.
        SetDefaults();
    }

    /// <summary>
    /// Each line keeps a value if it is at or above its floor and otherwise raises it to the floor,
    /// then saves it. For example, a missing magnet key loads as 0 and is saved as 5, while a
    /// stored 8 stays 8.
    /// </summary>
    void SetDefaults()
    {
        MISSIONLEVEL      = MISSIONLEVEL      < 1  ? 1  : MISSIONLEVEL;    //defaults to 1
        PlayerPrefs.SetInt(_missionLevel, MISSIONLEVEL);

        POCKETSTAR        = POCKETSTAR        < 20 ? 20 : POCKETSTAR;      //defaults to 20 sec
        PlayerPrefs.SetInt(_pocketStar, POCKETSTAR);

        MAGNET            = MAGNET            < 5  ? 5  : MAGNET;          //defaults to 5 sec
        PlayerPrefs.SetInt(_magnet, MAGNET);

        CAN               = CAN               < 5  ? 5  : CAN;             //defaults to 5 sec
        PlayerPrefs.SetInt(_can, CAN);

        HELMETDURATION    = HELMETDURATION    < 30 ? 30 : HELMETDURATION;  //defaults to 30 sec
        PlayerPrefs.SetInt(_helmetDuration, HELMETDURATION);

        // MAXSTONE is derived from MISSIONLEVEL, not from its own stored value. Level 3 gives 10
        // and level 12 gives 12. It runs after the MISSIONLEVEL floor, so level is already at
        // least 1.
        MAXSTONE          = MISSIONLEVEL      < 10 ? 10 : MISSIONLEVEL;    //defaults to 10
        PlayerPrefs.SetInt(_maxStone, MAXSTONE);
    }

    /// <summary>
    /// From here through SetHelmet, the setters add value to the current count instead of replacing
    /// it, and the total is saved. A negative value subtracts, and no lower or upper bound is
    /// applied.
    /// </summary>
    public void SetRevive(int value)
    {
        REVIVE += value;
        PlayerPrefs.SetInt(_revive, REVIVE);
    }

    /// <summary>
    /// Example: with COINS at 100, SetCoins(-30) leaves 70 in both the field and PlayerPrefs.
    /// </summary>
    public void SetCoins(int value)
    {
        COINS += value;
        PlayerPrefs.SetInt(_coins, COINS);
    }

    public void SetDailyReward(int value)
    {
        DAILYREWARD += value;
        PlayerPrefs.SetInt(_dailyReward, DAILYREWARD);
    }

    public void SetRated(int value)
    {
        RATED += value;
        PlayerPrefs.SetInt(_rated, RATED);
    }

    public void SetLaunch(int value)
    {
        LAUNCHCOUNT += value;
        PlayerPrefs.SetInt(_launchCount, LAUNCHCOUNT);
    }

    public void SetWarpStone(int value)
    {
        WARPSTONE += value;
        PlayerPrefs.SetInt(_warpStone, WARPSTONE);
    }

    public void SetBritish(int value)
    {
        BRITISH += value;
        PlayerPrefs.SetInt(_british, BRITISH);
    }

    public void SetGermanist(int value)
    {
        GERMANIST += value;
        PlayerPrefs.SetInt(_germanist, GERMANIST);
    }

    public void SetScrew(int value)
    {
        SCREW += value;
        PlayerPrefs.SetInt(_screw, SCREW);
    }

    public void SetStarBoost(int value)
    {
        STARBOOST += value;
        PlayerPrefs.SetInt(_starBoost, STARBOOST);
    }

    public void SetHelmet(int value)
    {
        HELMET += value;
        PlayerPrefs.SetInt(_helmet, HELMET);
    }

    /// <summary>
    /// From here on, the setters replace the field with value. This one does no comparison with the
    /// current HISCORE, so the caller decides whether the new score is higher.
    /// </summary>
    public void SetHiScore(int value)
    {
        HISCORE = value;
        PlayerPrefs.SetInt(_hiScore, HISCORE);
    }

    public void SetAdType(int value)
    {
        ADTYPE = value;
        PlayerPrefs.SetInt(_adtype, ADTYPE);
    }

    public void SetDay(int value)
    {
        DAY = value;
        PlayerPrefs.SetInt(_day, DAY);
    }

    public void SetDailyNotification(int value)
    {
        DAILYNOTIFICATION = value;
        PlayerPrefs.SetInt(_dailyNotification, DAILYNOTIFICATION);
    }

    public void SetDailyRewardNotification(int value)
    {
        DAILYREWARDNOTIFICATION = value;
        PlayerPrefs.SetInt(_dailyRewardNotification, DAILYREWARDNOTIFICATION);
    }

    public void SetFBScore(int value)
    {
        FBSCORE = value;
        PlayerPrefs.SetInt(_fbScore, FBSCORE);
    }

    /// <summary>
    /// A value set here lasts only until the next SetDefaults, which recomputes MAXSTONE from
    /// MISSIONLEVEL.
    /// </summary>
    public void SetMaxStone(int value)
    {
        MAXSTONE = value;
        PlayerPrefs.SetInt(_maxStone, MAXSTONE);
    }

    public void SetDoubleScore(int value)
    {
        DOUBLESCORE = value;
        PlayerPrefs.SetInt(_doubleScore, DOUBLESCORE);
    }

    public void SetNotificationOff(int value)
    {
        NOTIFICATIONOFF = value;
        PlayerPrefs.SetInt(_notification, NOTIFICATIONOFF);
    }

    public void SetTutorial(int value)
    {
        SHOWEDTUTORIAL = value;
        PlayerPrefs.SetInt(_showedTutorial, SHOWEDTUTORIAL);
    }

    public void SetCharacter(int value)
    {
        CHARACTER = value;
        PlayerPrefs.SetInt(_character, CHARACTER);
    }

    /// <summary>
    /// No floor is applied here, and MAXSTONE is not recomputed. Both happen on the next
    /// SetDefaults, in Awake or Start.
    /// </summary>
    public void SetLevel(int value)
    {
        MISSIONLEVEL = value;
        PlayerPrefs.SetInt(_missionLevel, MISSIONLEVEL);
    }

    public void SetMission1(int value)
    {
        EARNEDMISSION1 = value;
        PlayerPrefs.SetInt(_earnMission1, EARNEDMISSION1);
    }

    public void SetMission2(int value)
    {
        EARNEDMISSION2 = value;
        PlayerPrefs.SetInt(_earnMission2, EARNEDMISSION2);
    }

    public void SetMission3(int value)
    {
        EARNEDMISSION3 = value;
        PlayerPrefs.SetInt(_earnMission3, EARNEDMISSION3);
    }

    /// <summary>
    /// This setter and the next three bypass the SetDefaults floors, so a value below the floor is
    /// stored as given until the next Awake or Start raises it.
    /// </summary>
    public void SetPocketStar(int value)
    {
        POCKETSTAR = value;
        PlayerPrefs.SetInt(_pocketStar, POCKETSTAR);
    }

    public void SetMagnet(int value)
    {
        MAGNET = value;
        PlayerPrefs.SetInt(_magnet, MAGNET);
    }

    public void SetCan(int value)
    {
        CAN = value;
        PlayerPrefs.SetInt(_can, CAN);
    }

    public void SetHelmetDuration(int value)
    {
        HELMETDURATION = value;
        PlayerPrefs.SetInt(_helmetDuration, HELMETDURATION);
    }

    public void SetRedBoy(int value)
    {
        REDBOY = value;
        PlayerPrefs.SetInt(_redBoy, REDBOY);
    }

    public void SetBlueBoy(int value)
    {
        BLUEBOY = value;
        PlayerPrefs.SetInt(_blueBoy, BLUEBOY);
    }

    public void SetPinkGirl(int value)
    {
        PINKGIRL = value;
        PlayerPrefs.SetInt(_pinkGirl, PINKGIRL);
    }

    public void SetYellowGirl(int value)
    {
        YELLOWGIRL = value;
        PlayerPrefs.SetInt(_yellowGirl, YELLOWGIRL);
    }

    /// <summary>
    /// Both string setters store value as given.
    /// </summary>
    public void SetFbID(string value)
    {
        FBID = value;
        PlayerPrefs.SetString(_fbID, FBID);
    }

    public void SetFbName(string value)
    {
        FBNAME = value;
        PlayerPrefs.SetString(_fbName, FBNAME);
    }

    /// <summary>
    /// Removes every PlayerPrefs key, including keys not listed in this class. The cached fields
    /// keep their current values until the next Awake reloads them.
    /// </summary>
    void Debugger()
    {
        PlayerPrefs.DeleteAll();
    }
}

/*
 * Plays whole single-player runs through typed commands and checks the game's counters, flags and
 * visible widgets after each step. The tests cover movement, gestures, pausing and road spawning,
 * then pickups, the revive chain, mission progress and level-ups, the store, and chest gifts with
 * character unlocks. Pooled counts the active children of the three pools, and Circle is the
 * gesture path after which the reverse flag is set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The single-player game.</summary>
public class SinglePlayerTests : GameTest
{
	[Fact]
	public void ARunCountsMetersAndScoreTakesGesturesPausesAndKeepsTheRoadComing()
	{
		Saved("helmet", 1);
		SinglePlayer();
		StartRun();
		Assert.False(Game._mainMenu);
		Assert.True(Active("GameUI"));
		Run("frames 130");
		// No pooled object is out after 130 frames, and one is out after 140.
		Assert.Equal(0, Pooled());
		Run("frames 10");
		Assert.Equal(1, Pooled());

		Run("trigger MeterScorer");
		// One meter trigger adds a meter and a point, and the high score follows it to 1.
		Assert.Equal((1, 1, 1), (Game._meter, Game._score, Cache.HISCORE));

		Run("tilt 0.9", "frames 8", "tilt 0", "frames 60");
		Assert.Equal(1, Rider._xPos);
		// Tilting for 8 frames moves the rider to lane 1, and 60 upright frames let it settle at x
		// 1.
		Assert.Equal(1f, Rider.transform.position.x, 2);

		Run("swipe -300 0");
		// A left trick is worth 200: the score goes from 1 to 201.
		Assert.Equal(201, Game._score);
		Run("call Player PlayerAnimation.EndTrick", "swipe 0 300");
		Assert.True(Rider._flagJumping);
		Run("swipe 300 0", "call Player PlayerAnimation.EndTrick", "swipe 0 -300");
		// Jump, right trick and crouch together bring the score from 201 to 501.
		Assert.Equal(501, Game._score);
		Assert.True(Rider._flagOnCrouch);
		Run("call Player PlayerAnimation.EndTrick", "tap", "tap");
		Assert.True(Rider._flagHelmet);
		Assert.Equal(0, Cache.HELMET);
		Run("swipe 0 300", Circle);
		Assert.True(Rider._flagReverse);
		// The jump and the drawn circle add 300, from 501 to 801.
		Assert.Equal(801, Game._score);

		// Pausing stops time, and the jump key resumes; a suspend pauses again and shows the pause
		// window with the mission progress.
		Run("call GameManager GameManager.PauseResume", "frames 1");
		Assert.Equal(0f, Time.timeScale);
		Run("key Jump");
		Assert.False(Game._paused);
		Run("suspend");
		Assert.True(Game._paused);
		Assert.True(Active("PauseWindow"));
		Assert.Equal("Bike 100 meter, 99 to go", Text("Mission1Text"));
		Run("key Jump", "frames 200");

		Assert.All(Enumerable.Range(1, 4), i => Assert.True(Get<Road>("Road" + i)._extender.position.z >= 0));
		Run("call GameManager GameManager.SetSpawnRate -1");
		Assert.Equal("Object spawn every 2 seconds", Text("SpawnTimeText"));

		// The magnet empties the coin rows (spawns off); a row that comes round again is full.
		Game._objectSpawnTime = 1e9f;
		Rider._magnetTime = 1e9f;
		// With spawning pushed out of reach and the magnet held on, 1000 frames let the emptied
		// coin rows come round again.
		Frames(1000);
		GameObject[] spots = Host.Objects.Where(o => o.name == "CoinSpot" && o.activeInHierarchy).ToArray();
		Assert.NotEmpty(spots);
		Assert.All(spots, s => Assert.Equal((true, s.transform.position), (s.transform.Children().Single().activeSelf, s.transform.Children().Single().transform.position)));
	}

	[Fact]
	public void PickupsGiveSodaMagnetCoinsScrewsAChestAndDoubleScore()
	{
		Saved("starBoost", 1);
		SinglePlayer();
		StartRun();
		Assert.True(Active("StarBoostButton"));
		Run("trigger Can", "frames 1");
		Assert.True(Rider._flagInvincible);
		Assert.False(Active("Can"));
		Run("trigger Magnet");
		Assert.True(Rider._magnetTime > 4);
		GameObject coin = Host.Objects.First(o => o.name == "Coin" && !o.activeInHierarchy);
		coin.SetActive(true);
		coin.transform.position = Rider.transform.position + new Vector3(0, 0, 3);
		Run("frames 30", "trigger Screw");
		// The coin set 3 ahead of the rider is collected within 30 frames, and the screw counts
		// straight into the cache.
		Assert.Equal((1, 1, 1), (Game._coins, Cache.COINS, Cache.SCREW));

		Run("trigger PocketStar", "swipe 300 0");
		Assert.Equal(400, Game._score);
		// After 1300 frames the star boost goes from 1 to 0, and the next trick still adds 400.
		Run("call Player PlayerAnimation.EndTrick", "frames 1300", "call GameManager GameManager.UseStarBoost", "swipe 300 0");
		Assert.Equal((0, 800), (Cache.STARBOOST, Game._score));

		Run("trigger Chest", "call ReviveWindow ReviveWindow.Quit");
		Assert.True(Active("ChestWindow"));
		// A chest picked up in the run opens the chest window in place of the game-over window
		// when the run is quit.
		Assert.False(Active("GameOverWindow"));
	}

	[Fact]
	public void ACrashOffersRevivesForOneTwoAndFourPlastersThenEndsTheRunAndSubmitsTheScore()
	{
		Saved("revive", 3);
		SinglePlayer();
		Run("call FBScripts FBScripts.Login");
		StartRun();
		Run("swipe 300 0", "trigger Harmful");
		Assert.True(Rider._flagDead);
		Run("call Player PlayerAnimation.GameOverWindow", "frames 60");
		Assert.Equal("4", Text("ReviveCountdownText"));
		foreach (int left in new[] { 2, 0 })
		{
			Run("call GameManager GameManager.Revive");
			// Revives cost 1 then 2 plasters: 3 leaves 2, then 0.
			Assert.Equal(left, Cache.REVIVE);
			Assert.False(Rider._flagDead || Active("ReviveWindow"));
			Run("trigger Harmful", "call Player PlayerAnimation.GameOverWindow");
		}
		Run("call GameManager GameManager.Revive");
		// The third revive needs 4 and none are left, so the window stays; after 300 frames it
		// gives way to game over, and the run's 200 is posted as the Facebook score.
		Assert.True(Active("ReviveWindow"));
		Run("frames 300");
		Assert.False(Active("ReviveWindow"));
		Assert.True(Active("GameOverWindow"));
		Assert.Equal(200, Cache.FBSCORE);
	}

	[Fact]
	public void MissionsCountShowWhatIsLeftLevelUpAfterThreeSecondsAndCanBeSkipped()
	{
		SinglePlayer();
		StartRun();
		Run("swipe 300 0");
		Assert.Equal("Perform an extreme act", Text("MissionMessageText"));
		Run("call Player PlayerAnimation.EndTrick", "swipe 0 -300", "trigger CroachableBoard", "suspend");
		Assert.Equal("Bike 100 meter, 100 to go", Text("Mission1Text"));
		Assert.True(Active("Mission2Check") && Active("Mission3Check"));
		Run("key Jump");
		for (int i = 0; i < 100; i++) Run("trigger MeterScorer");
		Run("frames 170");
		// The goals are met, but the level changes only after 180 frames, not at 170.
		Assert.Equal(1, Cache.MISSIONLEVEL);
		Run("frames 10");
		Assert.Equal(2, Cache.MISSIONLEVEL);
		Assert.True(Active("LevelUpWindow"));
		Assert.Equal("levelUp", Get<AudioSource>("AudioManager").clip.name);

		Saved("missionLevel", 4, "coins", 2000);
		SinglePlayer();
		StartRun();
		Run("trigger Can", "swipe 300 0", "call ReviveWindow ReviveWindow.Quit");
		// At level 4 one can counts for goal 1 and one trick's 200 counts for goal 3; goal 1
		// carries into the next run, while goal 3 starts again at 0.
		Assert.Equal((1, 200), (Missions._mission1Earned, Missions._mission3Earned));
		StartRun();
		Assert.Equal((1, 0), (Missions._mission1Earned, Missions._mission3Earned));
		Run("call StoreWindow StoreManager.SkipMission2");
		// Skipping goal 2 fills it to 5 and leaves 200 of the saved 2000 coins.
		Assert.Equal((5, 200), (Missions._mission2Earned, Cache.COINS));

		// Saved progress that already meets level 5 opens at level 6, and level 6 is saved.
		Saved("missionLevel", 5, "earnMission1", 2500, "earnMission2", 5, "earnMission3", 10);
		SinglePlayer();
		// Level 5's saved counts of 2500, 5 and 10 meet its goals, so loading moves to level 6,
		// saves it and clears goal 1's count.
		Assert.Equal((6, 6, 0), (Cache.MISSIONLEVEL, PlayerPrefs.GetInt("missionLevel"), PlayerPrefs.GetInt("earnMission1")));
	}

	[Fact]
	public void TheStoreSellsUpgradesAndGoodsAndRefusesWhenShort()
	{
		Saved("coins", 12000, "screw", 2);
		SinglePlayer();
		foreach (string buy in new[] { "BuyCan 3000", "BuyMagnet 5000", "BuyHelmet", "BuyStarBoost", "BuyPocketStar 400", "BuyPlaster", "BuyStone" })
			Run("call StoreWindow StoreManager." + buy);
		Assert.Equal((6, 7, 1, 1, 40), (Cache.CAN, Cache.MAGNET, Cache.HELMET, Cache.STARBOOST, Cache.POCKETSTAR));
		// 12000 coins and 2 screws cover the seven purchases, leaving 800 coins and no screws.
		Assert.Equal((800, 0, 1, 10), (Cache.COINS, Cache.SCREW, Cache.REVIVE, Cache.WARPSTONE));
		Assert.Equal("800", Text("StoreCoinsText"));
		Run("call StoreWindow StoreManager.BuyChest");
		Assert.True(Active("ChestWindow"));
		Assert.Equal(300, Cache.COINS);
		Run("call StoreWindow StoreManager.BuyStarBoost", "call StoreWindow StoreManager.BuyPlasterCount 2");
		// With 300 coins the star boost is refused, and a plaster buy opens the plaster shop
		// instead.
		Assert.Equal((300, 1, 0), (Cache.COINS, Cache.STARBOOST, Cache.REVIVE - 1));
		Assert.True(Active("PlasterShopWindow"));
		Run("call StoreWindow StoreManager.BuyHelmet", "call StoreWindow StoreManager.BuyHelmet");
		Assert.Equal((0, 2), (Cache.COINS, Cache.HELMET));
		// One helmet takes the last 300 coins; the second is refused and opens the coin shop.
		Assert.True(Active("CoinShopWindow"));
	}

	[Fact]
	public void ChestGiftCharactersTipsAndTheLevelUpJingle()
	{
		Saved("coins", 189999, "germanist", 200);
		SinglePlayer();
		Run("call ChestWindow RandomGift.FreeGift");
		Assert.False(Active("Canvas"));
		Assert.StartsWith("you got", Text("ChestText"));
		Run("call ChestWindow RandomGift.OnClose");
		Assert.True(Active("Canvas"));
		int coins = Cache.COINS;

		Run("call WindowManager WindowManager.OpenWindow CharacterWindow", "call CharacterWindow CharacterSelection.SetFocus 1");
		Assert.Equal(2, Get<CharacterSelection>("CharacterWindow")._focus);
		Assert.False(Active("RedBoyLock"));
		Assert.Equal("0/200", Text("YellowLockText"));
		Run("call CharacterWindow CharacterSelection.SelectYellowGirl");
		Assert.Equal(0, Cache.CHARACTER);
		Run("call CharacterWindow CharacterSelection.SelectRedBoy");
		Assert.Equal("SELECTED", Text("RedBoySelectText"));
		Run("call CharacterWindow CharacterSelection.SelectPinkGirl", "call CharacterWindow CharacterSelection.SelectBlueBoy");
		// The yellow girl stays locked at 0/200. The pink girl costs 40000 and becomes character
		// 3, and the blue boy, left unbought, sends the player to the store.
		Assert.Equal((3, coins - 40000, 0), (Cache.CHARACTER, Cache.COINS, Cache.BLUEBOY));
		Assert.True(Active("StoreWindow"));
		Assert.False(Active("CharacterWindow"));

		Run("call LoadingSceneManager LoadingSceneManager.JustDisplay");
		Assert.Contains(Text("LoadingTipText"), Kit.Tips);

		AudioSource music = Get<AudioSource>("AudioManager");
		Run("call WindowManager WindowManager.OpenWindow LevelUpWindow");
		Assert.Equal(("levelUp", false), (music.clip.name, music.loop));
		Run("frames 185");
		Assert.False(Active("LevelUpWindow"));
		// The jingle plays once; 185 frames later the window has closed and the looping background
		// music is back.
		Assert.Equal(("bgmusic", true, true), (music.clip.name, music.loop, music.isPlaying));
	}

	/// <summary>Road objects taken from the pools and on the road.</summary>
	static int Pooled() => new[] { "HarmfulPool", "CoinPool", "BoardPool" }.Sum(p => Obj(p).transform.Children().Count(o => o.activeSelf));

	/// <summary>A finger drawn round a circle from where it went down, one point a frame.</summary>
	const string Circle = "swipe -27 100 -100 173 -200 200 -300 173 -373 100 -400 0 -373 -100 -300 -173 -200 -200 -100 -173 -27 -100 0 0";
}

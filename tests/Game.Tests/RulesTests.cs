/*
 * Checks single rules of the run and the race one case at a time: which event counts toward which
 * mission goal, what ends a run, how score multiplies, how Facebook scores are kept, and how road
 * pieces, plasters and ad gifts behave. RunAt saves a mission level with a helmet and 5000 coins,
 * starts a run and plays the ';'-separated command lines. Earned reads the three goal counters, so
 * a theory case names its goal as 1 to 3. RaceRulesTests reaches the race without buying items.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the game rests on.</summary>
public class RulesTests : GameTest
{
	/// <summary>Saved at mission level, a run started, then the moves (';' between lines).</summary>
	void RunAt(int level, string moves)
	{
		Saved("missionLevel", level, "helmet", 1, "coins", 5000);
		SinglePlayer();
		StartRun();
		Run(moves.Split(';'));
	}

	int[] Earned() => new[] { Missions._mission1Earned, Missions._mission2Earned, Missions._mission3Earned };

	[Theory]
	[InlineData(1, "swipe 0 -300;trigger CroachableBoard", 2, 1)]
	[InlineData(2, "swipe 300 0", 1, 0)] // a level-1 goal reported at level 2 counts nothing
	[InlineData(4, "call StoreWindow StoreManager.BuyCan 3000", 3, 0)]
	[InlineData(6, "collide Ramp 0 -1 0;swipe 300 0", 3, 1)]
	[InlineData(8, "trigger Magnet;trigger Coin", 2, 1)]
	[InlineData(8, "trigger Harmful", 3, 1)]
	[InlineData(8, "frames 960;trigger Harmful", 3, 0)]
	[InlineData(9, "tap;tap;trigger Can", 1, 1)]
	[InlineData(10, "swipe 0 300;collide Car 0 -1 0", 3, 1)]
	[InlineData(11, "swipe 300 0", 2, 1)]
	[InlineData(11, "tilt 0.9;frames 8;tilt 0;frames 60;swipe 300 0", 2, 0)]
	[InlineData(18, "tap;tap;trigger Harmful", 3, 1)]
	[InlineData(23, "swipe 0 300;collide Truck 0 -1 0", 2, 1)]
	[InlineData(24, "swipe 0 -300", 2, 1)]
	[InlineData(25, "swipe 300 0", 2, 200)]
	[InlineData(26, "swipe 300 0;trigger Coin", 3, 1)]
	[InlineData(29, "swipe -300 0;trigger PocketStar", 3, 1)]
	public void EachEventReportsTheGoalsOfTheCurrentLevelItServes(int level, string moves, int goal, int earned)
	{
		RunAt(level, moves);
		// goal is 1-based, so goal 2 reads _mission2Earned; level 25 expects 200 from a single
		// trick swipe.
		Assert.Equal(earned, Earned()[goal - 1]);
	}

	[Theory]
	[InlineData("trigger CroachableBoard", true)]
	[InlineData("swipe 0 -300;trigger CroachableBoard", false)]
	[InlineData("collide Car 0 0 -1", true)]
	[InlineData("collide Truck 0 -1 0", true)]
	[InlineData("swipe 0 300;collide Truck 0 -1 0", false)]
	[InlineData("collide Ramp 0 0 -1", true)]
	[InlineData("tap;tap;trigger Harmful", false)]
	[InlineData("trigger Can;frames 1;trigger Harmful", false)]
	[InlineData("trigger Can;frames 400;trigger Harmful", true)]
	public void ObstaclesEndTheRunUnlessPassedRightOrProtected(string moves, bool dead)
	{
		RunAt(1, moves);
		// Crouching passes a board and jumping passes a truck, while the helmet (double tap) and a
		// fresh can protect; 400 frames after the can, it no longer does.
		Assert.Equal(dead, Rider._flagDead);
	}

	[Fact]
	public void ScoreDoublesForTheDoubleCoinPackAndAgainForAPocketStar()
	{
		Saved("doubleScore", 1);
		SinglePlayer();
		StartRun();
		Run("swipe 300 0", "call Player PlayerAnimation.EndTrick", "trigger PocketStar", "swipe 300 0");
		// Worked: one trick is 200, and the pack doubles it to 400; after the pocket star, the
		// same trick adds 800, for 1200 in all.
		Assert.Equal(1200, Game._score);
	}

	[Fact]
	public void OnlyALoggedInPlayersBetterScoreIsPosted()
	{
		SinglePlayer();
		StartRun();
		Run("swipe 300 0", "call ReviveWindow ReviveWindow.Quit", "call FBScripts FBScripts.Login");
		Assert.Equal("", new WWW(Scenes.WorldScoresUrl + "/pipe").text);
		Assert.Equal(0, Cache.FBSCORE);
		foreach (int runs in new[] { 2, 1 })
		{
			StartRun();
			// The first run after login holds two tricks (400) and the second holds one (200), so
			// the kept Facebook score stays 400.
			for (int i = 0; i < runs; i++) Run("swipe 300 0", "call Player PlayerAnimation.EndTrick");
			Run("call ReviveWindow ReviveWindow.Quit");
		}
		Assert.Equal(400, Cache.FBSCORE);
		Run("call WindowManager WindowManager.OpenWindow LeaderboardWindow");
		Assert.Equal("400", Text("FriendScore1"));
	}

	[Fact]
	public void WithNoFriendAheadTheRunShowsOnlyItsOwnScore()
	{
		SinglePlayer();
		Run("friend 2 Ann 100", "call FBScripts FBScripts.Login", "call WindowManager WindowManager.OpenWindow LeaderboardWindow");
		StartRun();
		Assert.True(Active("FriendToBeat"));
		Run("swipe 300 0");
		// Ann's 100 is already beaten, so the compare text shows the bare score with no target.
		Assert.Equal("200", Text("CompareText"));
		Assert.False(Active("FriendToBeat"));
	}

	[Fact]
	public void LevelElevenAsksForTheFiveHundredCoinsItCounts()
	{
		Saved("earnMission3", 499);
		RunAt(11, "trigger Coin");
		// At 499, one more coin meets the goal of 500.
		Assert.Equal("Collect 500 coins", Text("MissionMessageText"));
	}

	[Fact]
	public void ARunStartsWithOnePlasterAgain()
	{
		Saved("revive", 1);
		SinglePlayer();
		StartRun();
		Run("trigger Harmful", "call GameManager GameManager.Revive", "call ReviveWindow ReviveWindow.Quit");
		Assert.Equal(2, Game._requiredPlaster);
		Run("call MainMenu MainMenu.Play");
		Assert.Equal(1, Game._requiredPlaster);
	}

	[Fact]
	public void RoadPiecesStayInOneLineAndComeBackStraightWhenTheRunEnds()
	{
		SinglePlayer();
		StartRun();
		Frames(400);
		Road[] roads = Enumerable.Range(1, 4).Select(i => Get<Road>("Road" + i)).OrderBy(r => r.transform.position.z).ToArray();
		for (int i = 1; i < roads.Length; i++)
			Assert.Equal(roads[i - 1]._extender.position.z, roads[i].transform.position.z, 3);
		// Once the road has moved, each piece starts on the previous piece's extender, to three
		// decimals; -10 is where Road1 starts.
		Assert.NotEqual(-10f, Obj("Road1").transform.position.z);
		float spot = Obj("ObjectSpot").transform.position.z;
		Assert.Contains(Obj("HarmfulPool").transform.Children(), o => o.activeSelf && System.Math.Abs(o.transform.position.z - spot) < 0.01);
		Run("call ReviveWindow ReviveWindow.Quit", "frames 100");
		// After the run ends, the pieces return to their starting spacing of 30 from -10.
		Assert.Equal(new[] { -10f, 20f, 50f, 80f }, Enumerable.Range(1, 4).Select(i => Obj("Road" + i).transform.position.z));
	}

	[Fact]
	public void ARepeatedAdGiftGivesTheFlagAgainNotTheCharacter()
	{
		SinglePlayer();
		// Free gifts are drawn until one gives the British character, at most 100 tries; the
		// random seed set in GameTest makes the draw repeat.
		for (int i = 0; i < 100 && Cache.BRITISH == 0; i++)
			Run("call ChestWindow RandomGift.FreeGift");
		Run("call AdsManager AdsManager.ShowRewarded", "call ChestWindow RandomGift.OnClose");
		Assert.Equal((2, 0), (Cache.BRITISH, Cache.YELLOWGIRL));
	}
}

/// <summary>The race's rules.</summary>
public class RaceRulesTests : GameTest
{
	void Race()
	{
		Host.LoadScene("Launcher");
		Run("frames 1", "call PlayButton Launcher.Connect", "frames 2");
	}

	/// <summary>Alone for two minutes: the computer riders are in.</summary>
	void RaceWithComputerRiders()
	{
		Race();
		Run("trigger PlaceMarker0 AI", "trigger PlaceMarker1 AI2", "trigger PlaceMarker2 Player");
		// The three markers put the local rider third; 7210 frames are past the two-minute wait
		// for computer riders.
		Frames(7210);
	}

	[Fact]
	public void ARaceOpenedWithoutARoomGoesBackToTheLauncher()
	{
		Host.LoadScene("Multiplayer");
		Frames(2);
		Assert.Equal("Launcher", Host.ActiveScene);
	}

	[Fact]
	public void ARowShowsOneChosenObstacleALaneAndNoneForZero()
	{
		Race();
		Run("call Group0 PhotonObjectGroup.EnableChosen 0 3 8");
		string[] shown = Obj("Group0").transform.Children().Where(o => o.activeSelf).Select(o => o.name + o.transform.localPosition.x).ToArray();
		// Three values, one per lane: the zero leaves its lane empty, and each shown child is
		// named with its local x.
		Assert.Equal(new[] { "CroachableBoard0", "Truck1" }, shown);
	}

	[Fact]
	public void EachRiderCountsOnceAtTheLineAndTheLocalRiderSeesItsPlace()
	{
		RaceWithComputerRiders();
		// Repeated exits by the same rider count once.
		Run("exit FinishLine AI", "exit FinishLine AI", "exit FinishLine AI2", "exit FinishLine", "exit FinishLine");
		Assert.Equal("3rd", Text("PlaceText"));
	}

	[Fact]
	public void EachComputerRiderRollsOnceAndUsesAtMostThreeItems()
	{
		RaceWithComputerRiders();
		Frames(60 * 160);
		string log = Out.ToString();
		int uses = new[] { "use Helmet", "use Soda", "use Banana" }.Sum(s => log.Split(s).Length - 1);
		Assert.InRange(uses, 1, 6);
		// Over 9600 frames, the two computer riders use between one and six items in all.
		Assert.Equal(2, log.Split("Selected").Length - 1); // one character roll and one item chain each
	}
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Ads, Facebook, the world leaderboard, warp stones and in-app purchases.</summary>
public class ServicesTests : GameTest
{
	int[] Gifts() => new[] { Cache.COINS, Cache.REVIVE, Cache.SCREW, Cache.BRITISH, Cache.GERMANIST };

	[Fact]
	public void ARewardedAdShowsTheGiftButtonAndDoublesTheChestGift()
	{
		SinglePlayer();
		StartRun();
		Run("call ReviveWindow ReviveWindow.Quit");
		Assert.True(Active("GiftButton"));
		int[] before = Gifts();
		Run("call ChestWindow RandomGift.FreeGift");
		int[] once = Gifts();
		Assert.True(Active("WatchAdButton"));
		Run("call AdsManager AdsManager.ShowRewarded");
		Assert.True(Active("Doubled"));
		Run("call ChestWindow RandomGift.OnClose");
		for (int i = 0; i < before.Length; i++)
			Assert.Equal(2 * (once[i] - before[i]), Gifts()[i] - before[i]);
		Assert.NotEqual(before, once);
	}

	[Fact]
	public void FacebookLoginPostsABetterScoreListsFriendsBestFirstAndComparesInTheRun()
	{
		SinglePlayer();
		Run("friend 2 Ann 300", "friend 3 Bob 100", "friend 4 Cy 900", "call FBScripts FBScripts.Login");
		Assert.Equal(("1000", "Local Rider"), (Cache.FBID, Cache.FBNAME));
		Run("call WindowManager WindowManager.OpenWindow LeaderboardWindow");
		Assert.Equal(("Cy", "900", "Ann"), (Text("FriendName1"), Text("FriendScore1"), Text("FriendName2")));
		StartRun();
		Run("swipe 300 0");
		// The compare text is the run's score over the lowest friend score above it: 200 over
		// Ann's 300; once Ann has 2000, the target becomes Cy's 900.
		Assert.Equal("200/300", Text("CompareText"));
		Run("call ReviveWindow ReviveWindow.Quit", "call LeaderboardWindow LeaderboardOrganizer.OpenWindow 0");
		// The board orders by score: Cy 900, Ann 300, the local rider 200, then Bob 100.
		Assert.Equal(("Local Rider", "200", "Bob"), (Text("FriendName3"), Text("FriendScore3"), Text("FriendName4")));
		// Ann's new score replaces her old one as the score to beat.
		Run("friend 2 Ann 2000", "call LeaderboardWindow LeaderboardOrganizer.OpenWindow 0");
		StartRun();
		Run("swipe 300 0");
		Assert.Equal("200/900", Text("CompareText"));
	}

	[Fact]
	public void TheWorldBoardTakesTheRunsScoreAndListsNamesWithTheirPictures()
	{
		var asked = new List<string>();
		WWW.Serve(Pictures, url => { asked.Add(url); return "picture"; });
		// Posts a score straight to the world score server, with the name passed through EscapeURL
		// so its space becomes '+'.
		new WWW(Scenes.WorldScoresUrl + "/add/" + WWW.EscapeURL("Ann O'Neil") + "=42/900");
		SinglePlayer();
		Run("call FBScripts FBScripts.Login");
		StartRun();
		Run("swipe 300 0", "call ReviveWindow ReviveWindow.Quit");
		Run("call WindowManager WindowManager.OpenWindow LeaderboardWindow", "call LeaderboardWindow LeaderboardOrganizer.OpenWindow 1");
		Assert.Equal(("Ann O'Neil", "900", "Local Rider", "200"), (Text("WorldName1"), Text("WorldScore1"), Text("WorldName2"), Text("WorldScore2")));
		// Pictures are asked for by player id in board order: 42 for Ann, then 1000 for the local
		// rider.
		Assert.Equal(new[] { Pictures + "42/picture?type=large", Pictures + "1000/picture?type=large" }, asked);
	}

	[Fact]
	public void WarpStonesComeBackUpToTheMaximumAreBoughtWithAScrewAndPayForARace()
	{
		Saved("missionLevel", 3, "warpStone", 8, "screw", 1, "warpStoneTime", "" + System.DateTime.UtcNow.AddMinutes(-35).Ticks);
		SinglePlayer();
		// Eight stones saved 35 minutes ago have come back up to the maximum of 10 on load; one
		// screw then buys ten more, past the maximum, and a race takes two, which gives 18/10.
		Assert.Equal(10, Cache.WARPSTONE);
		Run("call StoreWindow StoreManager.BuyStone");
		Assert.Equal((20, 0), (Cache.WARPSTONE, Cache.SCREW));
		Run("call FBScripts FBScripts.Login", "call GameManager GameManager.GotoMultiplayer", "frames 1");
		Assert.Equal("Launcher", Host.ActiveScene);
		Frames(1);
		Assert.Equal("18/10", Text("StoneText"));
	}

	static readonly string[] Buttons = { "BuyGem19", "Buy7500Gold", "Buy45000Gold", "Buy180000Gold", "Buy500000Gold", "Buy1200000Gold",
		"Buy25Cap", "Buy110Cap", "Buy300Cap", "Buy650Cap", "BuyExtremePack", "BuyOnce", "BuyDoubleCoin", "BuyNonConsumable" };

	[Fact]
	public void EveryBuyButtonReachesTheStoreAndOnlyAPaidPurchaseGrants()
	{
		SinglePlayer();
		foreach (string buy in Buttons) Run("call IAPManager IAPManager." + buy);
		Assert.Equal((0, 0, 0, 0, 0), (Cache.COINS, Cache.SCREW, Cache.HELMET, Cache.WARPSTONE, Cache.DOUBLESCORE));
		// Without approval, every button ends in one failure report and grants nothing.
		Assert.Equal(Buttons.Length, Out.ToString().Split("OnPurchaseFailed").Length - 1);
		StoreStandIn.ApprovePurchases = true;
		foreach (string buy in Buttons) Run("call IAPManager IAPManager." + buy);
		Assert.Equal((1937000, 1090, 20, 2, 1), (Cache.COINS, Cache.SCREW, Cache.HELMET, Cache.WARPSTONE, Cache.DOUBLESCORE));
		Assert.False(Active("TestItemButton") || Active("BuyOnceButton") || Active("DoubleScoreButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("buyoncetest"));
		Assert.Equal("1937000", Text("MenuCoinsText"));
		Run("call IAPManager IAPManager.RestorePurchases");
		// Restoring does not grant the coin packs a second time.
		Assert.Equal(1937000, Cache.COINS);
	}
}

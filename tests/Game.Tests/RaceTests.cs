using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The online race, from the single-player menu through the Launcher to the finish.</summary>
public class RaceTests : GameTest
{
	[Fact]
	public void TheRaceButtonNeedsLevelThreeTwoWarpStonesAndAFacebookLogin()
	{
		Saved("missionLevel", 2, "warpStone", 2);
		SinglePlayer();
		Run("call GameManager GameManager.GotoMultiplayer");
		Assert.True(Active("ReachLevelWindow"));
		Saved("missionLevel", 3, "warpStone", 1);
		SinglePlayer();
		Run("call GameManager GameManager.GotoMultiplayer");
		Assert.False(Active("ReachLevelWindow") || Facebook.Unity.FB.IsLoggedIn);
		Saved("warpStone", 2);
		SinglePlayer();
		Run("call GameManager GameManager.GotoMultiplayer");
		// With level 3 and two stones, the first press only logs in to Facebook (id 1000) and
		// spends nothing; the second press loads the Launcher and takes both stones.
		Assert.Equal(("SinglePlayer", 2, "1000"), (Host.ActiveScene, Cache.WARPSTONE, Cache.FBID));
		Run("call GameManager GameManager.GotoMultiplayer", "frames 1");
		Assert.Equal(("Launcher", 0), (Host.ActiveScene, Cache.WARPSTONE));
	}

	[Fact]
	public void TheLauncherSellsUpToThreeItemsAndConnectsToANewRoom()
	{
		Saved("coins", 8000, "fbID", "1000");
		Host.LoadScene("Launcher");
		Frames(1);
		Run("call ItemWindow PhotonUseableItem.AddItem 3", "call ItemWindow PhotonUseableItem.ClearItem");
		Assert.Equal(new[] { 0, 0, 0 }, PhotonUseableItem.instance._item);
		foreach (int item in new[] { 1, 2, 3, 3, 3 }) Run("call ItemWindow PhotonUseableItem.AddItem " + item);
		// Of five adds only three slots are filled, ending as 1, 3, 3; counting the earlier add
		// and clear, the coins fall from 8000 to 2000.
		Assert.Equal(new[] { 1, 3, 3 }, PhotonUseableItem.instance._item);
		Assert.Equal((2000, "2000"), (Cache.COINS, Text("CoinText")));
		Run("call PlayButton Launcher.Connect", "frames 2");
		Assert.Equal(("Multiplayer", 1, "1000"), (Host.ActiveScene, PhotonNetwork.room.PlayerCount, PhotonNetwork.playerName));
		Assert.Equal(new[] { 1, 3, 3 }, PhotonGameManager.Instance._item);
		Assert.False(PhotonUseableItem.instance);
	}

	/// <summary>
	/// Counts the host's pending coroutines through its private static list.
	/// </summary>
	static int Coroutines() =>
		((System.Collections.IList)typeof(Host).GetField("_coroutines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Count;

	/// <summary>Launcher, one item bought, Play: the race scene after its first frame.</summary>
	void Race(int item)
	{
		Saved("coins", 5000);
		Host.LoadScene("Launcher");
		Run("frames 1", "call ItemWindow PhotonUseableItem.AddItem " + item, "call PlayButton Launcher.Connect", "frames 2");
	}

	[Fact]
	public void AloneTwoComputerRidersJoinAfterTwoMinutesAndTheRaceIsRiddenToTheLine()
	{
		Race(3);
		Assert.True(Active("WaitingWindow"));
		PhotonPlayerManager rider = Get<PhotonPlayerManager>("Player");
		Run("tap", "tap", "tilt 0.9", "tilt 0"); // 6 frames: no input before GO
		// The bought item still sits unused in the first slot, and the rider has no sideways move.
		Assert.Equal((3, 0f), (PhotonGameManager.Instance._item[0], rider._xMove));
		Assert.All(Host.Objects.Where(o => o.GetComponent<PhotonObjectGroup>() != null),
			row => Assert.True(row.transform.Children().Count(o => o.activeSelf) <= 3));
		// 7144 frames leave the computer riders out; the 60 that follow bring both in and close
		// the room.
		Frames(7144);
		Assert.False(Active("AI"));
		Assert.InRange(Coroutines(), 0, 10); // none piled up while the places are not all taken
		Frames(60);
		Assert.True(Active("AI") && Active("AI2"));
		Assert.False(PhotonNetwork.room.open || Active("WaitingWindow"));
		Frames(200);
		Assert.True(PhotonGameManager.Instance._started);
		Assert.Equal("GO!", Text("CountdownText"));

		Run("swipe -300 0");
		Assert.True(rider._trickLeft);
		Run("call Player PhotonPlayerManager.EndTricks", "tilt 0.9");
		Assert.True(rider._xMove > 0);
		// Hitting a small board from the side turns the rider's sideways move the other way; the
		// same hit 60 frames later leaves the move at zero.
		Run("tilt 0", "collide SmallBoard 1 0 0");
		Assert.True(rider._xMove < 0);
		Run("frames 60", "collide SmallBoard 1 0 0");
		Assert.Equal(0f, rider._xMove);
		Run("swipe 0 300");
		Assert.True(rider._jumping);
		int projectiles = Host.Objects.Count(o => o.name == "Projectile");
		// Item 3, bought in Race, fires one projectile on the double tap.
		Run("tap", "tap");
		Assert.Equal(projectiles + 1, Host.Objects.Count(o => o.name == "Projectile"));
		Run("frames 300", "trigger Projectile");
		Assert.True(rider._dead);
		Run("trigger AISensor Cone");
		Assert.True(Get<PhotonAIManager>("AI")._jumping);

		// Markers hand out places in trigger order: AI first, the local rider second, AI2 third,
		// which is why the line shows 2nd.
		Run("trigger PlaceMarker0 AI", "trigger PlaceMarker1 Player", "trigger PlaceMarker2 AI2", "frames 2");
		Assert.True(Active("Place1") && Active("Place3"));
		Run("exit FinishLine AI", "exit FinishLine");
		Assert.True(Active("ResultWindow"));
		Assert.Equal("2nd", Text("PlaceText"));
		Run("call Result PhotonGameResult.Quit", "frames 1");
		Assert.Equal("SinglePlayer", Host.ActiveScene);
		Assert.False(PhotonNetwork.connected);
	}

	[Fact]
	public void AFullRoomStartsAtOnceAndAPlayerLeavingEndsTheMatch()
	{
		Race(1);
		Run("join Ann", "join Bob");
		Assert.False(Active("WaitingWindow"));
		Frames(240);
		Assert.True(PhotonGameManager.Instance._started);
		Assert.False(PhotonNetwork.room.open);
		Run("leave Bob", "frames 1");
		Assert.Equal("SinglePlayer", Host.ActiveScene);
	}
}

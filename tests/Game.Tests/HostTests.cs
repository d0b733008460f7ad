/*
 * Drives the title, main menu and reset scenes through typed commands, then reads back scene
 * names, widget texts and the saved counters in the shared cache. The last test points PlayerPrefs
 * at a temporary file, plays, then resets the host and loads again from the same file to stand for
 * a new launch.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The host's scenes: the title, the main menu, the reset scene and saved progress.</summary>
public class HostTests : GameTest
{
	[Fact]
	public void TitlePlayShowsATipOpensTheGameAndCountsTheLaunch()
	{
		Host.LoadScene("Title");
		Frames(1);
		Assert.Equal(1, Cache.LAUNCHCOUNT);
		Assert.Contains(Text("TitleTipText"), Kit.Tips);
		// MainGo does not switch scenes at once: the loading tips show first, and the scene
		// changes on the next frame.
		Run("call PlayButton GotoMain.MainGo");
		Assert.Equal("Title", Host.ActiveScene);
		Assert.True(Active("LoadingTips"));
		Assert.Contains(Text("LoadingTipText"), Kit.Tips);
		Frames(1);
		Assert.Equal("SinglePlayer", Host.ActiveScene);
	}

	[Fact]
	public void TheMainMenuShowsTheSavedCountsAndMoreAppsOpensItsAddress()
	{
		Saved("missionLevel", 12, "revive", 3, "helmet", 4, "coins", 50, "screw", 6, "warpStone", 7);
		SinglePlayer();
		Assert.Equal(new[] { "12", "3", "4", "50", "6", "7/12" },
			new[] { "LevelText", "PlasterText", "HelmetText", "MenuCoinsText", "MenuScrewText", "WarpStoneText" }.Select(Text));
		Run("call MainMenu MainMenu.MoreApp");
		Assert.Contains("OpenURL: http://studio.example/more-app/", Out.ToString());
	}

	[Fact]
	public void TheResetSceneErasesProgress()
	{
		Saved("coins", 50, "missionLevel", 4, "hiScore", 900);
		Host.LoadScene("Reset");
		Frames(1);
		SinglePlayer();
		Assert.Equal((0, 1, 0), (Cache.COINS, Cache.MISSIONLEVEL, Cache.HISCORE));
	}

	[Fact]
	public void QuittingAndStartingAgainKeepsCoinsLevelAndHighScore()
	{
		string file = Path.GetTempFileName();
		try
		{
			PlayerPrefs.FilePath = file;
			Saved("missionLevel", 5);
			SinglePlayer();
			StartRun();
			Run("trigger Coin", "swipe 300 0", "call ReviveWindow ReviveWindow.Quit");
			// Resetting the host and registering the scenes again, with the same prefs file,
			// stands for quitting and launching again; the one coin and the 200-point trick must
			// survive it.
			Host.Reset();
			Scenes.RegisterAll();
			PlayerPrefs.FilePath = file;
			SinglePlayer();
			Assert.Equal((1, 5, 200), (Cache.COINS, Cache.MISSIONLEVEL, Cache.HISCORE));
			Assert.Equal("Hi Score 200", Text("HiScoreText"));
		}
		finally { File.Delete(file); }
	}
}

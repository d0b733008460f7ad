using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh world per test: the engine and every service stand-in reset, the scenes registered.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Out = new StringWriter(), Err = new StringWriter();

	protected GameTest()
	{
		Host.Reset();
		PhotonNetwork.Reset();
		FB.Reset();
		Leaderboard.WorldScoreServer.Reset();
		UnityEngine.Purchasing.StoreStandIn.ApprovePurchases = false;
		Commands.Out = Out;
		Console.SetOut(Out);
		Console.SetError(Err);
		UnityEngine.Random.InitState(7);
		// A fresh process: the game's statics (instances, the store controller) start empty.
		foreach (var f in typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (f.FieldType != typeof(string) && !f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
		Scenes.RegisterAll();
	}

	public virtual void Dispose()
	{
		UnityEngine.Purchasing.StoreStandIn.ApprovePurchases = false;
		Console.SetOut(new StreamWriter(Stream.Null));
		Console.SetError(new StreamWriter(Stream.Null));
		WWW.Serve(Pictures, null);
	}

	/// <summary>Typed lines, as the player types them; none may fail or make the game throw.</summary>
	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Commands.Run(line);
			Assert.DoesNotContain("error:", Out.ToString());
			Assert.Equal("", Err.ToString());
		}
	}

	/// <summary>Where the game fetches players' pictures; a test may serve it to see the requests.</summary>
	protected const string Pictures = "https://graph.facebook.com/";

	protected void Frames(int n) { Run("frames " + n); }

	/// <summary>The SinglePlayer scene after its first frame (every Start has run).</summary>
	protected void SinglePlayer()
	{
		Host.LoadScene("SinglePlayer");
		Frames(1);
	}

	/// <summary>Play pressed and the rider's Go animation event: a run is on.</summary>
	protected void StartRun()
	{
		Run("call MainMenu MainMenu.Play", "call Player PlayerAnimation.Go");
	}

	protected static CachedData Cache => CachedData.instance;
	protected static GameManager Game => GameManager.instance;
	protected static PlayerControl Rider => PlayerControl.instance;
	protected static MissionManager Missions => MissionManager.instance;
	protected static GameObject Obj(string name) => Commands.Find(name);
	protected static bool Active(string name) => Obj(name).activeSelf;
	protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
	protected static T Get<T>(string name) => Obj(name).GetComponent<T>();

	/// <summary>Saved values, as an earlier session left them (before the scene is loaded).</summary>
	protected static void Saved(params object[] keysAndValues)
	{
		for (int i = 0; i < keysAndValues.Length; i += 2)
			if (keysAndValues[i + 1] is string s) PlayerPrefs.SetString((string)keysAndValues[i], s);
			else PlayerPrefs.SetInt((string)keysAndValues[i], (int)keysAndValues[i + 1]);
	}
}

/// <summary>A transform's children, active or not.</summary>
static class TransformChildren
{
	public static System.Collections.Generic.IEnumerable<GameObject> Children(this Transform t) =>
		Host.Objects.Where(o => o.transform.parent == t);
}

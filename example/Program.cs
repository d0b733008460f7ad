using System;
using UnityEngine;

/// <summary>Starts the game in scene "Title" and turns typed lines (stdin) into commands until the input ends.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "playerprefs.txt";
		Scenes.RegisterAll();
		Host.LoadScene("Title");
		string line;
		while ((line = Console.ReadLine()) != null)
			Commands.Run(line);
	}
}

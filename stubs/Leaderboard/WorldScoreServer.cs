// Stands in for the game's world leaderboard web server, served through the WWW stand-in:
// GET <url>/add/NAME/SCORE keeps the best score per name; GET <url>/pipe lists "NAME|SCORE" lines, best first.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Leaderboard
{
	public static class WorldScoreServer
	{
		static readonly Dictionary<string, int> best = new Dictionary<string, int>();
		static readonly List<string> order = new List<string>(); // first arrival, to order equal scores

		public static void Start(string url)
		{
			string root = url.TrimEnd('/');
			WWW.Serve(root, request => Answer(request.Substring(root.Length)));
		}

		static string Answer(string path)
		{
			string[] parts = path.Split('?')[0].Trim('/').Split('/');
			int score;
			if (parts.Length == 3 && parts[0] == "add" && parts[1].Length > 0 && int.TryParse(parts[2], out score))
			{
				string name = System.Uri.UnescapeDataString(parts[1]); // %XX decoded, as a web server does; '+' stays
				if (!best.ContainsKey(name)) order.Add(name);
				if (!best.ContainsKey(name) || score > best[name]) best[name] = score;
				return "OK";
			}
			if (parts.Length == 1 && parts[0] == "pipe")
				return string.Join("\n", order.OrderByDescending(n => best[n]).Select(n => n + "|" + best[n]));
			return null; // nothing served here
		}

		public static void Reset()
		{
			best.Clear();
			order.Clear();
		}
	}
}

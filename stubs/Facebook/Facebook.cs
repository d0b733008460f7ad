// Stands in for the Facebook SDK for Unity and the Graph API it calls: one local user (set by the host),
// the friends the host adds with their scores, and the score the user posts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}
	public interface IGraphResult : IResult { }
	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }

	class Result : IGraphResult, ILoginResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public AccessToken AccessToken { get; set; }

		public Result(Dictionary<string, object> data, string error = null)
		{
			Error = error;
			ResultDictionary = data ?? new Dictionary<string, object>();
			RawResult = error == null ? Json(ResultDictionary) : null;
		}

		static string Json(object o)
		{
			switch (o)
			{
				case null: return "null";
				case string s:
					var sb = new StringBuilder("\"");
					foreach (char c in s)
						sb.Append(c == '"' ? "\\\"" : c == '\\' ? "\\\\" : c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString());
					return sb.Append('"').ToString();
				case bool b: return b ? "true" : "false";
				case IDictionary<string, object> d: return "{" + string.Join(",", d.Select(kv => Json(kv.Key) + ":" + Json(kv.Value))) + "}";
				case IEnumerable<object> l: return "[" + string.Join(",", l.Select(Json)) + "]";
				default: return Convert.ToString(o, CultureInfo.InvariantCulture);
			}
		}
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; }
		public string TokenString { get; }
		internal AccessToken(string userId) { UserId = userId; TokenString = "token-" + userId; }
	}

	public static class FB
	{
		static string userId = "1000", userName = "Local Rider";
		static long? userScore;
		static readonly List<(string id, string name, long score)> friends = new List<(string, string, long)>();

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		/// <summary>
		/// Does nothing in this stub, while the real SDK logs an app activation event.
		/// </summary>
		public static void ActivateApp() { }

		/// <summary>
		/// The permissions are ignored and the login always succeeds at once with the host's user,
		/// unlike the real SDK, whose login dialog the user may cancel.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			AccessToken.CurrentAccessToken = new AccessToken(userId);
			var r = new Result(new Dictionary<string, object> { ["user_id"] = userId, ["access_token"] = AccessToken.CurrentAccessToken.TokenString })
				{ AccessToken = AccessToken.CurrentAccessToken };
			callback?.Invoke(r);
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			callback?.Invoke(Graph(query, method, formData));
		}

		/// <summary>
		/// Only four path and method pairs are answered; every other request gets an error, where
		/// the real Graph API serves many more.
		/// </summary>
		static Result Graph(string query, HttpMethod method, IDictionary<string, string> formData)
		{
			if (!IsLoggedIn) return new Result(null, "An active access token must be used to query information about the current user.");
			var args = formData ?? new Dictionary<string, string>();
			string path = (query ?? "").Trim('/');
			if (path == "me" && method == HttpMethod.GET) return new Result(User(userId, userName));
			if (path == "me/scores" && method == HttpMethod.POST)
			{
				long score;
				if (!args.TryGetValue("score", out string s) || !long.TryParse(s, out score)) return new Result(null, "(#100) The parameter score is required");
				userScore = score;
				return new Result(new Dictionary<string, object> { ["success"] = true });
			}
			if (path == "app/scores" && method == HttpMethod.GET)
			{
				var rows = friends.Select(f => (f.id, f.name, f.score)).ToList();
				if (userScore.HasValue) rows.Add((userId, userName, userScore.Value));
				return new Result(Data(rows.OrderByDescending(r => r.score).Select(r =>
					(object)new Dictionary<string, object> { ["score"] = r.score, ["user"] = User(r.id, r.name) })));
			}
			if (path == "me/friends" && method == HttpMethod.GET) return new Result(Data(friends.Select(f => (object)User(f.id, f.name))));
			return new Result(null, "Unsupported " + method + " request: " + query);
		}

		static Dictionary<string, object> User(string id, string name) => new Dictionary<string, object> { ["id"] = id, ["name"] = name };
		static Dictionary<string, object> Data(IEnumerable<object> items) => new Dictionary<string, object> { ["data"] = items.ToList() };

		// Host calls.
		public static void SetLocalUser(string id, string name) { userId = id; userName = name; }
		public static void AddFriend(string id, string name, int score) { friends.RemoveAll(f => f.id == id); friends.Add((id, name, score)); }
		public static void Reset()
		{
			userId = "1000"; userName = "Local Rider"; userScore = null;
			friends.Clear();
			IsInitialized = false;
			AccessToken.CurrentAccessToken = null;
		}
	}
}

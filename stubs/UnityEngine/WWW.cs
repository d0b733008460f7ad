// Stand-in for Unity's WWW: no network; each request is answered at once by the handler served for its address.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly Dictionary<string, Func<string, string>> _handlers = new Dictionary<string, Func<string, string>>();

		// Requests whose url starts with prefix are answered by handler (text, or null for not found); null removes it.
		public static void Serve(string prefix, Func<string, string> handler)
		{
			if (handler == null) _handlers.Remove(prefix); else _handlers[prefix] = handler;
		}

		public WWW(string url)
		{
			Func<string, string> handler = null;
			string best = null;
			foreach (var h in _handlers)
				if (url.StartsWith(h.Key, StringComparison.Ordinal) && (best == null || h.Key.Length > best.Length)) { best = h.Key; handler = h.Value; }
			string answer = handler?.Invoke(url);
			if (answer == null) error = handler == null ? "Cannot resolve destination host" : "404 Not Found";
			text = answer ?? "";
			bytes = Encoding.UTF8.GetBytes(text);
		}

		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		// Without an answer the texture stays as it was.
		public void LoadImageIntoTexture(Texture2D texture) { if (error == null) texture._data = bytes; }

		// Nothing is held open here: the answer came at once.
		public void Dispose() { }

		// URL-escapes s, spaces as '+'.
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}

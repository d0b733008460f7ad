// Stands in for Unity Ads (UnityEngine.Advertisements) and its ad network: an ad is always ready and is
// watched to the end at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId = null) => true;

		public static void Show(string placementId = null, ShowOptions showOptions = null)
		{
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network; a shown video plays to its end at once.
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
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId) { isInitialized = true; }
		public static bool IsReady(string placementId) { return isInitialized; }
		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("[ads] Unity Ads video " + placementId + " played to its end");
			showOptions?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

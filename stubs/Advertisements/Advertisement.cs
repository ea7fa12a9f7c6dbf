// Stand-in for the Unity Ads service. No ad network is here: Show answers ShowResult.Failed at
// once through the options' resultCallback. Only a test's own call of SetNextResultForTest may
// set another result, for the next Show only.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static ShowResult? nextResult;
		public static void Initialize(string gameId, bool testMode) { }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = nextResult ?? ShowResult.Failed;
			nextResult = null;
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
		}

		public static void SetNextResultForTest(ShowResult result) { nextResult = result; }
	}
}

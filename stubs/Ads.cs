// Stand-ins for the ad services, which are not rebuilt here: the game's banner manager and ad
// plugin only log, and Unity's ads are neither supported nor initialized (there is no ad network).
using UnityEngine;

public class MyAdManger : MonoBehaviour
{
	public bool isShow;
	public bool isShow1;

	public void ShowBanner(bool show)
	{
		Debug.Log(show ? "banner shown" : "banner hidden");
	}
}

public static class GoogleMobileAdsPlugin
{
	public static void passlevel() { Debug.Log("ads: passlevel"); }

	public static void faillevel() { Debug.Log("ads: faillevel"); }
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// No ad can be shown here, so every show fails, unless a test's own call sets another result.
		public static ShowResult result = ShowResult.Failed;

		public static bool isSupported { get { return false; } }

		public static bool isInitialized { get { return false; } }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("ad " + placementId + ": " + result);
			options.resultCallback(result);
		}
	}
}

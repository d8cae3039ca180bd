// Stand-ins for the three ad SDKs (Unity Ads, AdColony, AdBuddiz), which can't be had here, nor their ad network:
// no ad is fetched or shown. A rewarded video of either network is watched to the end at once, and reported on the
// next frame, unless Advertisement.skipNext asks for the next one to be skipped; AdBuddiz's interstitial is a line
// written out.
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool skipNext;
		static bool initialized;

		public static void Initialize(string gameId, bool testMode) => initialized = true;
		/// <summary>
		/// Any zone is ready once Initialize has run, unlike Unity Ads, which reports each
		/// placement's own readiness.
		/// </summary>
		public static bool IsReady(string zoneId) => initialized;

		// The result comes on the next frame, as the SDK's does.
		public static void Show(string zoneId, ShowOptions options)
		{
			bool watched = Watch();
			Engine.frameEnd.Add(() => options.resultCallback(watched ? ShowResult.Finished : ShowResult.Skipped));
		}

		internal static bool Watch()
		{
			bool watched = !skipNext;
			skipNext = false;
			return watched;
		}
	}
}

public static class AdColony
{
	public delegate void V4VCResultDelegate(bool success, string name, int amount);
	public static V4VCResultDelegate OnV4VCResult;
	static string[] zones = new string[0];

	public static void Configure(string version, string appId, string[] zoneIds) => zones = zoneIds;
	public static bool IsV4VCAvailable(string zoneId) => Array.IndexOf(zones, zoneId) >= 0;

	// The result comes on the next frame, as the SDK's does, to whoever listens then.
	public static bool ShowV4VC(bool popup, string zoneId)
	{
		bool watched = Advertisement.Watch();
		Engine.frameEnd.Add(() => OnV4VCResult?.Invoke(watched, zoneId, 1));
		return true;
	}
}

public static class AdBuddizBinding
{
	static bool cached;

	public static void SetAndroidPublisherKey(string publisherKey) { }
	public static void CacheAds() => cached = true;
	public static bool IsReadyToShowAd() => cached;
	public static void ShowAd() => Console.WriteLine("AdBuddiz: the interstitial ad shows");
}

// Stand-in for the Appodeal ad SDK's Unity API (AppodealAds.Unity.Api.Appodeal): not the SDK, and no ad
// network. show and hide print what would appear; show calls the registered listener back.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int INTERSTITIAL = 1;
		public const int BANNER = 2;
		public const int BANNER_BOTTOM = 4;

		static IBannerAdListener bannerListener;
		static IInterstitialAdListener interstitialListener;

		public static void confirm(int adTypes) { }
		public static void setLogging(bool logging) { }
		public static void disableWriteExternalStoragePermissionCheck() { }
		public static void initialize(string appKey, int adTypes) { }
		public static void setSmartBanners(bool smartBanners) { }
		public static void setAutoCache(int adTypes, bool autoCache) { }
		public static void setBannerCallbacks(IBannerAdListener listener) => bannerListener = listener;
		public static void setInterstitialCallbacks(IInterstitialAdListener listener) => interstitialListener = listener;

		public static void cache(int adTypes)
		{
			if ((adTypes & INTERSTITIAL) != 0) EngineHost.Print("ad: interstitial cached");
		}

		/// <summary>
		/// Unlike the SDK, where an interstitial closes only when the player dismisses it, this
		/// stub reports it shown and closed at once, within this call.
		/// </summary>
		public static void show(int adTypes)
		{
			if ((adTypes & BANNER_BOTTOM) != 0)
			{
				EngineHost.Print("ad: banner at the bottom");
				bannerListener?.onBannerLoaded();
				bannerListener?.onBannerShown();
			}
			if ((adTypes & INTERSTITIAL) != 0)
			{
				EngineHost.Print("ad: interstitial");
				interstitialListener?.onInterstitialShown();
				interstitialListener?.onInterstitialClosed();
			}
		}

		public static void hide(int adTypes)
		{
			if ((adTypes & BANNER) != 0) EngineHost.Print("ad: banner hidden");
		}
	}
}

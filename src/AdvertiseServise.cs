/*
 * Shows Appodeal banner and interstitial ads unless the "ADS" preference is "off". Start registers
 * this object as the banner and interstitial listener, initializes both ad types and shows a
 * bottom banner. ClickAfterPazzle, AfterDead, DeadMonster and hideBanner each recheck the
 * preference, so a purchase made mid-session takes effect on the next call. The listener methods
 * log, and onInterstitialShown also re-primes the next interstitial.
 */
using UnityEngine;
using AppodealAds.Unity.Api;                                        
using AppodealAds.Unity.Common;                                     


public class AdvertiseServise : MonoBehaviour,IBannerAdListener,IInterstitialAdListener  {
	
	private string appKey = "YOUR_APPODEAL_APP_KEY";


	private void Start () {
		// A missing preference returns an empty string, which is not "off", so ads run by default.
		if(PlayerPrefs.GetString("ADS") != "off")
		{
			Appodeal.confirm(2);
			Appodeal.setLogging(true);
			Appodeal.setBannerCallbacks(this);
			Appodeal.setInterstitialCallbacks(this);  
			Appodeal.disableWriteExternalStoragePermissionCheck();
			// The flags are combined with bitwise OR so that one call initializes both ad types.
			Appodeal.initialize(appKey,Appodeal.INTERSTITIAL | Appodeal.BANNER);    
			Appodeal.setSmartBanners(false);
			Appodeal.show(Appodeal.BANNER_BOTTOM);
		}
	}
	
	public void ClickAfterPazzle () {

		if(PlayerPrefs.GetString("ADS") != "off")
		{
				Appodeal.show(Appodeal.INTERSTITIAL);   
		}
	}

	public void AfterDead()
	{
		if(PlayerPrefs.GetString("ADS") != "off")
		{
			Appodeal.show(Appodeal.INTERSTITIAL);   
		}
	}

	public void DeadMonster()
	{
		if(PlayerPrefs.GetString("ADS") != "off")
		{
			Appodeal.show(Appodeal.INTERSTITIAL); 
		}
	}
	
	public void hideBanner()
	{
		if(PlayerPrefs.GetString("ADS") != "off")
		{
			Appodeal.hide(Appodeal.BANNER);
		}
	}

	
	public void onBannerLoaded()
	{
		print("Banner loaded");
	}
	
	public void onBannerFailedToLoad()
	{
		print("Banner failed");
	}
	
	public void onBannerShown()
	{
		print("Banner opened");
	}
	
	public void onBannerClicked()
	{
		print("banner clicked");
	}
	
	public void writeExternalStorageResponse(int result)
	{
		// Zero means granted; any other value is treated as refused.
		if(result == 0)
		{
			print("WRITE_EXTERNAL_STORAGE permission granted");
		}
		else
		{
			print("WRITE_EXTERNAL_STORAGE permission grant refused");
		}
	}
	
	public void accessCoarseLocationResponse(int result)
	{
		if(result == 0)
		{
			print("ACCESS_COARSE_LOCATION permission granted");
		}
		else
		{
			print("ACCESS_COARSE_LOCATION permission grant refused");
		}
	}
	
		public void onInterstitialLoaded()
		{
			print("Interstitial loaded");
		}
		
		public void onInterstitialFailedToLoad()
		{
			print("Interstitial failed");
		}
		
		public void onInterstitialShown()
		{
			// Turns off automatic caching after each shown interstitial. It then reinitializes
			// interstitials only, caches the next one by hand and registers this object as the
			// listener again.
			Appodeal.setAutoCache(Appodeal.INTERSTITIAL, false);
			Appodeal.initialize(appKey, Appodeal.INTERSTITIAL);
		    Appodeal.cache(Appodeal.INTERSTITIAL);
			Appodeal.setInterstitialCallbacks(this);
	
			print("Interstitial opened");
		}
		
		public void onInterstitialClosed()
		{
			print("Interstitial closed");
		}
		
		public void onInterstitialClicked()
		{
			print("Interstitial clicked");
		}




}

namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// Callbacks for interstitial ad load, load failure, display, close and click.
    /// </summary>
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }
}

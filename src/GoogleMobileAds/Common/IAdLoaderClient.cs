namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    // Specifies methods for interacting with a AdLoader.
    internal interface IAdLoaderClient
    {
        // Raised when an ad request fails.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a custom native ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Requests an ad.
        void LoadAd(AdRequest request);
    }
}

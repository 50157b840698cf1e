namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    // Specifies methods for interacting with a NativeExpressAdView.
    internal interface INativeExpressAdClient
    {
        // Raised when an ad is received successfully.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad request fails.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when the ad is displayed an a full screen view.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad is left the application (e.g. when the user
        // taps on the ad).
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a NativeExpressAdView.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Load an ad onto the NativeExpressAdView using the specified ad request parameters.
        void LoadAd(AdRequest request);

        // Shows the NativeExpressAdView on the screen.
        void ShowNativeExpressAdView();

        // Hides the NativeExpressAdView.
        void HideNativeExpressAdView();

        // Destroys the NativeExpressAdView.
        void DestroyNativeExpressAdView();
    }
}

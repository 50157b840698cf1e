namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    // Specifies methods for interacting with a BannerView.
    internal interface IBannerClient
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

        // Creates a BannerView.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Load an ad onto the BannerView using the specified ad request parameters.
        void LoadAd(AdRequest request);

        // Shows the BannerView on the screen.
        void ShowBannerView();

        // Hides the BannerView.
        void HideBannerView();

        // Destroys the BannerView.
        void DestroyBannerView();
    }
}

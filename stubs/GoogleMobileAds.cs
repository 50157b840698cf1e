// Stand-in declarations of the Google Mobile Ads types that src/GoogleMobileAds names; nothing calls
// a member of them.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdSize { }
    public enum AdPosition { }
    public class AdFailedToLoadEventArgs : System.EventArgs { }
    public class CustomNativeEventArgs : System.EventArgs { }
}

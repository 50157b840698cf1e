// Stand-in for the ConsoliAds ad mediation and analytics service, not rebuilt: it shows no ad and sends
// nothing; each call writes a line saying what was asked. The two store addresses are settings that
// the host gives it.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public string rateUsURL;
    public string moreFunURL;

    public void ShowBanner(int sceneIndex) => Console.WriteLine("Ad: banner for scene " + sceneIndex);
    public void ShowInterstitial(int sceneIndex) => Console.WriteLine("Ad: interstitial for scene " + sceneIndex);
    public void LogScreen(string screenName) => Console.WriteLine("Ad: screen logged: " + screenName);
    public string RateUsURL() => rateUsURL;
    public string MoreFunURL() => moreFunURL;
}

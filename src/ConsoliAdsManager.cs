/*
 * Declares the option enums for analytics providers, banner and native ad network kinds, ad queue
 * order, AdMob banner sizes, store platforms and water styles.
 */
using UnityEngine;
using System;
public enum CAAnalytics
{
	FireBaseAnalytics = 1, 
	GoogleAnalytics   = 2,
	FlurryAnalytics   = 3
}


public enum AdNetworkTypeBanner
{
	ADMOBBANNER                      = 28

}
public enum AdNetworkQueueType
{
	RoundRobin                    = 1,
	Priority                      = 2  
}

public enum AdmobBannerSize
{
	Banner = 1,
	MediumRectangle = 2,
	IABBanner = 3,
	Leaderboard = 4,
	SmartBanner = 5
}

/// <summary>
/// WaterType sets no explicit values, so Normal through Islands are 0 to 3 when cast or serialized.
/// </summary>
[System.Serializable]
public enum WaterType
{
	Normal,
	Ice,
	Dark,
	Islands
}


// native ads
public enum NativeAds
{
	ADMOBNATIVEAD                    = 27,
}

public enum Platform
{
	Google                        = 41,
	Apple                         = 42,
	Amazon                        = 43
}

public enum Analytics
{
	NoAnalytics                 = 0,
	Google                      = 16,
	Flurry                      = 17,
}

// Stand-in for the Google Mobile Ads plugin (GoogleMobileAd, GoogleMobileAdBanner, GADBannerSize): shows no ad;
// records in GoogleMobileAd.asked what it was asked, and prints it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { BANNER }

public static class GoogleMobileAd
{
	public static List<string> asked = new List<string>();

	internal static void Ask (string what)
	{
		asked.Add(what);
		Console.WriteLine("Ads: " + what);
	}

	public static void Init () { Ask("init"); }
	public static void StartInterstitialAd () { Ask("interstitial started"); }
	public static void LoadInterstitialAd () { Ask("interstitial loaded"); }
	public static void ShowInterstitialAd () { Ask("interstitial shown"); }

	public static GoogleMobileAdBanner CreateAdBanner (TextAnchor anchor, GADBannerSize size)
	{
		Ask("banner created " + anchor);
		return new GoogleMobileAdBanner();
	}
}

public class GoogleMobileAdBanner
{
	public void Show () { GoogleMobileAd.Ask("banner shown"); }
	public void Hide () { GoogleMobileAd.Ask("banner hidden"); }
}

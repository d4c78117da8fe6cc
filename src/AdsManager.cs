/*
 * Gates every ad call on a stored IsAdsFree flag that is zero when ads should run. The flag and
 * one banner are shared through static members, so other scripts call the static methods directly;
 * Start must run first to read the flag and start interstitials.
 */
using UnityEngine;
using GooglePlayGames;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdsManager : MonoBehaviour {

	public static GoogleMobileAdBanner banner;
	public static ObscuredInt isAdsFree;
	
	void Start () {
		isAdsFree = ObscuredPrefs.GetInt("IsAdsFree");
		if (isAdsFree == 0) {
			// The object is kept across scene changes only when ads are on, so it keeps receiving
			// scene-load events.
			DontDestroyOnLoad(this);
			GoogleMobileAd.Init();
			GoogleMobileAd.StartInterstitialAd();
		}
	}
	
	public static void ShowInterstitial () {
		if (isAdsFree == 0) {
			GoogleMobileAd.ShowInterstitialAd();
		}
	}
	public static void LoadInterstitial () {
		if (isAdsFree == 0) {
			GoogleMobileAd.LoadInterstitialAd();
		}
	}
	public static void CreateBanner () {
		// A banner is created at most once; while one exists, further create calls do nothing.
		if (isAdsFree == 0 && banner == null) {
			banner = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperLeft, GADBannerSize.BANNER);
		}
	}
	public static void CreateBanneriOS () {
		if (isAdsFree == 0 && banner == null) {
			banner = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
		}
	}
	public static void ShowBanner () {
		if (isAdsFree == 0 && banner != null) {
			banner.Show();	
		}
	}
	public static void HideBanner () {
		if (isAdsFree == 0 && banner != null) {
			banner.Hide();	
		}
	}
	void OnLevelWasLoaded (int level) {
		
		// Re-read on every scene load so a change to the stored flag takes effect; scenes 2 and
		// above are tracks.
		isAdsFree = ObscuredPrefs.GetInt("IsAdsFree");
		
		//Hide banner when in a track
		if (isAdsFree == 0 && level >= 2) {
			HideBanner();	
		}
	}
}

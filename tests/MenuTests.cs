/*
 * Drives the intro and the main menu by pressing button methods by name. It covers bonuses, name
 * entry, settings, Back and Escape, quitting with ads, buying tracks and cars, banners, music,
 * store links and the shop. Checks read mGUI's texts and windows by the indexes Game.Menu gives
 * them, and the saved prefs. Tests that change process-wide state, such as the UI culture or
 * Application.platform, restore it in finally blocks so later tests run under the defaults.
 */
using System;
using System.Globalization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void IntroResetsTheDailyBonusOnANewDayThenLoadsTheMenuAfterThreeSeconds ()
	{
		Fresh();
		ObscuredPrefs.SetInt("DailyBonus", 1);
		// Day % 28 + 1 never equals today: day 5 gives 6, day 28 gives 1, and day 31 gives 4, so
		// the intro sees a new day.
		ObscuredPrefs.SetInt("LastDay", DateTime.Now.Day % 28 + 1);
		Host.Start();
		// The waits of 2.9 and 0.2 seconds bracket a three-second intro: the game is still on
		// level 0 at 2.9 seconds and on level 1 by 3.1.
		Do("wait 2.9");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, Pref("DailyBonus"));
		Assert.Equal(DateTime.Now.Day, Pref("LastDay"));
		Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LanguageIsRussianForRussianUkrainianAndBelarusianElseEnglish ()
	{
		Fresh();
		Assert.Equal("Select\nTrack", Menu.label[14].text);
		CultureInfo machine = CultureInfo.CurrentUICulture;
		foreach (string language in new[] { "ru-RU", "uk-UA", "be-BY" })
		{
			CultureInfo.CurrentUICulture = new CultureInfo(language);
			// The menu is rebuilt under the changed culture, and the finally block restores the
			// culture even if that throws; the assertions read texts already built.
			try
			{
				Fresh();
			}
			finally
			{
				CultureInfo.CurrentUICulture = machine;
			}
			Assert.Equal("Выбрать\nТрассу", Menu.label[14].text);
			Assert.Equal("Перехватчик", LangManager.carNames[0]);
		}
	}

	[Fact]
	public void FirstLaunchRefusesAnEmptyNameThenSavesTheNameWithANewUniqueId ()
	{
		Fresh();
		Assert.True(Menu.windows[0].activeSelf);
		// "type " leaves the input empty, so the name window stays open and FirstLaunch stays 0.
		Do("type ", "Accept_Name");
		Assert.True(Menu.windows[0].activeSelf);
		Assert.Equal(0, Pref("FirstLaunch"));
		Do("type Alex", "Accept_Name");
		Assert.Equal("Alex", ObscuredPrefs.GetString("DriverName"));
		Assert.Matches("^[a-z0-9]{32}$", ObscuredPrefs.GetString("DNIWE"));
		Assert.Equal(1, Pref("FirstLaunch"));
		Assert.False(Menu.windows[0].activeSelf);
		Assert.True(Menu.windows[5].activeSelf);
		string id = ObscuredPrefs.GetString("DNIWE");
		Fresh();
		Do("type Boris", "Accept_Name");
		// A second first launch draws a different id.
		Assert.NotEqual(id, ObscuredPrefs.GetString("DNIWE"));
	}

	[Fact]
	public void WelcomeBonusOnTheFirstStartThenTheDailyBonusOnceADay ()
	{
		Fresh();
		Do("type Alex", "Accept_Name");
		Assert.Equal("5000", Menu.label[45].text);
		Do("Accept_Bonus");
		Assert.Equal("5000", Menu.label[2].text);
		Assert.True(Menu.windows[1].activeSelf);
		Game.Start(down);
		Assert.False(Menu.windows[5].activeSelf);
		Assert.True(Menu.windows[1].activeSelf);
		// Moving LastDay makes the next start a new day; 5000 plus the 500 reward gives 5500.
		ObscuredPrefs.SetInt("LastDay", DateTime.Now.Day % 28 + 1);
		Game.Start(down);
		Assert.True(Menu.windows[5].activeSelf);
		Assert.Equal("Daily reward", Menu.label[29].text);
		Assert.Equal("500", Menu.label[45].text);
		Do("Accept_Bonus");
		Assert.Equal(5500, Pref("MoneyValue"));
	}

	[Fact]
	public void SettingsToggleSoundShadowsAndVibrationAndKeepTheCameraDistanceWithin20And75 ()
	{
		Named();
		Do("Open_OptionsWindow", "Settings_Sound 1", "Settings_Shadows 1", "Settings_Vibro 1");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal("Vibration feedback is disabled", Menu.label[36].text);
		Assert.Equal("Sprites/Icons/Speaker_OFF", Menu.settingsImages[0].sprite.name);
		Game.Start(down);
		Assert.Equal("Sound is disabled", Menu.label[34].text);
		Assert.Equal("Shadows is disabled", Menu.label[35].text);
		Do("Settings_Sound 1");
		Assert.Equal(1, AudioListener.volume);
		// Enough presses are made to pass each end, so the label shows the limits 75 and then 20.
		for (int i = 0; i < 8; i++)
			Do("Settings_Camera_Distance_Plus");
		Assert.Equal("75", Menu.label[37].text);
		for (int i = 0; i < 12; i++)
			Do("Settings_Camera_Distance_Minus");
		Assert.Equal("20", Menu.label[37].text);
		Assert.Equal(20, ObscuredPrefs.GetFloat("CameraDistance"));
	}

	[Fact]
	public void MenuWindowsCloseWithBackAndEscapeAndTheQuitQuestionStaysOrQuits ()
	{
		Named();
		Do("Open_OptionsWindow");
		Assert.True(Menu.windows[4].activeSelf);
		Do("Back_Button");
		Assert.True(Menu.windows[1].activeSelf);
		// Escape from the track window returns to the main window. A second Escape opens the quit
		// question, where 1 stays and 0 quits.
		Do("Open_SelectMapWindow", "Escape");
		Assert.True(Menu.windows[1].activeSelf);
		Do("Escape");
		Assert.True(Menu.windows[6].activeSelf);
		Do("Game_Quit_Ask 1");
		Assert.True(Menu.windows[1].activeSelf);
		Assert.False(Application.quit);
		Do("Escape", "Game_Quit_Ask 0");
		Assert.True(Application.quit);
	}

	[Fact]
	public void GameQuitShowsAnInterstitialThenQuitsAtOnceWhenAdsFree ()
	{
		Named();
		Do("Game_Quit");
		Assert.Equal("interstitial shown", GoogleMobileAd.asked.Last());
		Assert.False(Application.quit);
		// The game quits only after the interstitial and a further 0.1 s of frames. When ads-free,
		// Game_Quit is called directly, so no frame runs before the check.
		Do("wait 0.1");
		Assert.True(Application.quit);
		ObscuredPrefs.SetInt("IsAdsFree", 1);
		GoogleMobileAd.asked.Clear();
		Game.Start(down);
		Find<MainMenu>().Game_Quit();
		Assert.True(Application.quit);
		Assert.Empty(GoogleMobileAd.asked);
	}

	[Fact]
	public void TrackSelectShowsEachTrackAndBuysOnlyWithEnoughMoneyThenGoLoadsIt ()
	{
		Named();
		Do("Open_SelectMapWindow");
		Assert.Equal("TRACK #1", Menu.label[49].text);
		Assert.Equal("Sprites/TrackSprites/Track_1", Menu.trackImage.sprite.name);
		Do("Track_Next");
		Assert.Equal("TRACK #2", Menu.label[49].text);
		Assert.Equal("100000", Menu.label[5].text);
		Do("Track_Buy");
		Assert.True(Menu.trackBuyButton.activeSelf);
		Assert.Equal(0, Pref("Track_Bought_2"));
		// 150000 minus the 100000 price leaves 50000.
		Find<MainMenu>().moneyValue = 150000;
		Do("Track_Buy");
		Assert.True(Menu.trackGoButton.activeSelf);
		Assert.Equal(50000, Pref("MoneyValue"));
		Assert.Equal(1, Pref("Track_Bought_2"));
		Do("Track_Previous", "Track_Previous", "Track_Previous");
		Assert.Equal("TRAINING TRACK", Menu.label[49].text);
		Do("Track_Next", "Track_Next");
		// Track_Go is called directly so each frame can be checked: the first shows the loading
		// window at 90%, and the second loads level 4, track 2.
		Find<MainMenu>().Track_Go();
		Host.Frame();
		Assert.Equal("90%", Menu.label[0].text);
		Assert.True(Menu.windows[9].activeSelf);
		Host.Frame();
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void GarageBuysOnlyWithEnoughMoneyAndSavesTheCarPaintAndDecalUsed ()
	{
		Named();
		Do("Open_GarageWindow", "Garage_Car_Next");
		Assert.Equal("Сonveyor", Menu.label[33].text);
		Assert.Equal("28000", Menu.label[9].text);
		Do("Garage_Car_Buy");
		Assert.Equal(0, Pref("Car_Bought_1"));
		Find<MainMenu>().moneyValue = 30000;
		// 30000 minus 28000 for the car leaves 2000, and the paint and decal together cost 1000 of
		// it.
		Do("Garage_Car_Buy", "Garage_Car_Paint_Next", "Garage_Car_Paint_Buy", "Garage_Car_Decal_Next", "Garage_Car_Decal_Buy");
		Assert.Equal(1, Pref("Car_Bought_1"));
		Assert.Equal(1000, Pref("MoneyValue"));
		Assert.Equal(new[] { 1, 1, 0 }, new[] { Pref("LastCarUsed"), Pref("LastPaintUsed"), Pref("LastDecalUsed") });
		Assert.Equal("Car_Paints/Car_1_Color_1", Texture(Find<GarageManager>().garageCar, "_MainTex"));
		Do("Garage_Car_Previous", "Garage_Car_Use");
		Assert.Equal(0, Pref("LastCarUsed"));
		Do("Garage_Car_Next", "Garage_Car_Paint_Next", "Garage_Car_Use");
		Assert.Equal(new[] { 1, 1, 0 }, new[] { Pref("LastCarUsed"), Pref("LastPaintUsed"), Pref("LastDecalUsed") });
		Do("Back_Button");
		Assert.Equal("Car_Paints/Car_1_Color_1", Texture(Find<GarageManager>().garageCar, "_MainTex"));
		// a look used on another car while one not owned is shown keeps none of the last car's looks
		Do("Open_GarageWindow", "Garage_Car_Previous", "Garage_Car_Paint_Next", "Garage_Car_Decal_Use");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Pref("LastCarUsed"), Pref("LastPaintUsed"), Pref("LastDecalUsed") });
		Find<MainMenu>().moneyValue = 4000;
		Do("Garage_Car_Decal_Next", "Garage_Car_Decal_Buy", "Garage_Car_Next", "Garage_Car_Decal_Next", "Garage_Car_Paint_Use");
		Assert.Equal(new[] { 1, 0, 0 }, new[] { Pref("LastCarUsed"), Pref("LastPaintUsed"), Pref("LastDecalUsed") });
	}

	[Fact]
	public void AdsShowTheBannerInTheMenuOnlyAndNoneWhenAdsFree ()
	{
		Named();
		Assert.Contains("banner created UpperLeft", GoogleMobileAd.asked);
		Assert.Contains("interstitial loaded", GoogleMobileAd.asked);
		Do("Open_GarageWindow");
		Assert.Equal("banner hidden", GoogleMobileAd.asked.Last());
		Do("Escape");
		Assert.Equal("banner shown", GoogleMobileAd.asked.Last());
		RaceTrack1();
		Assert.Equal("banner hidden", GoogleMobileAd.asked.Last());
		ObscuredPrefs.SetInt("IsAdsFree", 1);
		// Clearing the banner and the record makes the ads-free start show that no ad call happens
		// at all.
		AdsManager.banner = null;
		GoogleMobileAd.asked.Clear();
		Game.Start(down);
		Do("Open_GarageWindow");
		Assert.Empty(GoogleMobileAd.asked);
	}

	[Fact]
	public void MusicOfTheMainMenuThenOfTheTrack ()
	{
		Named();
		AudioSource music = Find<AudioManager>().GetComponent<AudioSource>();
		Assert.Equal("MainMenuMusic", music.clip.name);
		RaceTrack1();
		Assert.StartsWith("TrackMusic_", music.clip.name);
	}

	[Fact]
	public void RateGameOpensTheStorePageOfThePlatform ()
	{
		Named();
		Do("RateUs");
		Assert.Equal("market://details?id=com.galvaVex.CarManiaDriftRacing", Application.openedURL);
		// The default platform gives the market link; the finally block puts Android back even if
		// the press throws.
		Application.platform = RuntimePlatform.WP8Player;
		try
		{
			Do("RateUs");
		}
		finally
		{
			Application.platform = RuntimePlatform.Android;
		}
		Assert.StartsWith("http://windowsphone.com/", Application.openedURL);
	}

	[Fact]
	public void ShopWindowOpensAndThePurchaseInfoWindowCloses ()
	{
		Named();
		Do("Open_InAppPurchases");
		Assert.True(Menu.windows[12].activeSelf);
		Assert.False(Menu.windows[1].activeSelf);
		// The purchase info window is opened by hand, since no purchase takes place here.
		Menu.windows[13].SetActive(true);
		Do("Close_PurchaseInfoWindow");
		Assert.False(Menu.windows[13].activeSelf);
		Do("Back_Button");
		Assert.True(Menu.windows[1].activeSelf);
	}
}

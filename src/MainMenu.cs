/*
 * Runs the main menu scene. It loads saved player state from ObscuredPrefs, switches mGUI windows
 * by index, and handles settings, the bonus and name popups, track browsing and buying, and score
 * upload through LoginRegister. Start builds charsymbols first, then refreshes the three settings
 * displays, then runs Init_Bought_Tracks before Init_Menu. That order matters because Init_Menu
 * can call SetUniqueID, which needs charsymbols, and UpdateOnlineScores, which indexes
 * myOnlineBest. Update and Back_Button use the same chain of checks on which window is active.
 * trackNum is shared by the map, buy, go and leaderboard methods.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SocialPlatforms;

using CodeStage.AntiCheat.ObscuredTypes;



public class MainMenu : MonoBehaviour

{	

	// Scripts

	private LoginRegister logReg;

	/// <summary>
	/// Taken from the same GameObject in Start. Every window, label and button this class touches
	/// is reached through it.
	/// </summary>
	private mGUI mainGUI;

	/// <summary>
	/// Public and never assigned in this class. Its car, paint and decal indices drive the garage
	/// buttons and the car rebuilt when leaving the garage.
	/// </summary>
	public GarageManager garageManager;

	

	// Private Variables

	private ObscuredInt dailyBonus, firstLaunch, welcomeBonus;

	/// <summary>
	/// In-memory money. Each change here is written back to the "MoneyValue" pref at once, and
	/// Accept_Bonus re-reads the pref before adding.
	/// </summary>
	public ObscuredInt moneyValue;

	/// <summary>
	/// Stored value 0 means unset and becomes 40. The plus and minus buttons move it in steps of 5
	/// and stop at 75 and 20.
	/// </summary>
	private ObscuredFloat cameraDistance;

	/// <summary>
	/// Filled with 32 characters by SetUniqueID on first launch. It is only persisted under "DNIWE"
	/// when Accept_Name runs, and later launches read it back in Init_Menu.
	/// </summary>
	public ObscuredString dniwe;

	/// <summary>
	/// The 36 one-character strings a to z and 0 to 9 that SetUniqueID picks from.
	/// </summary>
	private ObscuredString[] charsymbols;

	/// <summary>
	/// Index into the six-entry track arrays, kept within 0 to 5 by Track_Previous and Track_Next.
	/// </summary>
	public ObscuredInt trackNum;

	/// <summary>
	/// Per-track data, all six entries long. Tracks 0 and 1 start owned and tracks 2 to 5 have
	/// prices.
	/// </summary>
	private ObscuredInt[] trackBought, trackPrice, trackBestScore, trackLastScore;

	/// <summary>
	/// 0 means not registered and 1 means registered, read from the "RegisteredDriver" pref.
	/// </summary>
	public ObscuredInt isRegistered;

	/// <summary>
	/// Stays null until Track_Go starts a scene load, so Update only shows load progress once a
	/// track is launched.
	/// </summary>
	private AsyncOperation asyncLoad;

	/// <summary>
	/// Index 0 is the start of every camera lerp. Index 1 is the target while the garage is open
	/// and index 2 the target otherwise.
	/// </summary>
	public Transform[] camRot;

	/// <summary>
	/// Mirrors of the stored settings, where 1 is on and 0 is off.
	/// </summary>
	int soundMode, shadowMode, vibroMode;

	/// <summary>
	/// Chooses between the animated waiting text and the error text in window 10. Leaving that
	/// window resets it to false.
	/// </summary>
	public bool onlineError;

	/// <summary>
	/// Best score already sent online per track. A new upload happens only when the latest score
	/// beats it.
	/// </summary>
	public ObscuredInt[] myOnlineBest;

	

	/// <summary>
	/// Setup order matters here; see the file overview.
	/// </summary>
	void Start () 

	{

		// Must exist before Init_Menu, because a first launch calls SetUniqueID from there.
		charsymbols = new ObscuredString[] {"a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q",

		"r", "s", "t", "u", "v", "w", "x", "y", "z", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9"};

		

		asyncLoad = null;

		mainGUI = GetComponent<mGUI> ();

		logReg = GetComponent<LoginRegister>();

		

		// Passing 0 only refreshes the label and icon from the stored mode without toggling it.
		Settings_Sound (0);

		

		Settings_Shadows (0);

		

		Settings_Vibro (0);

		

		// Creates myOnlineBest and the score arrays that Init_Menu and the map window read.
		Init_Bought_Tracks ();

		

		Init_Menu ();

		

		cameraDistance = ObscuredPrefs.GetFloat ("CameraDistance", 0);

		

		// A stored 0 is treated as missing, so the default distance of 40 is saved and shown.
		if (cameraDistance == 0)

		{

			cameraDistance = 40;

			ObscuredPrefs.SetFloat ("CameraDistance", cameraDistance);

		}

		

		mainGUI.label[37].text = cameraDistance.ToString (); 

		

		// Read again here. Init_Menu's upload path reads the pref for itself.
		isRegistered = ObscuredPrefs.GetInt ("RegisteredDriver");

	}

	

	/// <summary>
	/// Runs every frame: it shows load progress, handles Escape like the back button, places the
	/// camera and animates the online waiting text.
	/// </summary>
	void Update () 

	{

		if (asyncLoad != null)

		{

			// Progress from the async load is passed through MathFunc.Rounding with 2 and
			// multiplied by 100 to show a percent.
			mainGUI.label [0].text =  (MathFunc.Rounding (asyncLoad.progress, 2) * 100).ToString () + "%";

		}

		

		// Mirrors Back_Button branch for branch, so a change to one should be made in the other.
		// The first active window in this chain decides the action.
		if (Input.GetKeyDown (KeyCode.Escape))

		{

 			// Window 1 and window 6 swap with each other, so Escape on the main menu opens the
 			// quit question and Escape again closes it.
 			if (mainGUI.windows[1].activeSelf)

			{

				mainGUI.windows[1].SetActive(false);

				mainGUI.windows[6].SetActive(true);

			}

			else if (mainGUI.windows[6].activeSelf)

			{

				mainGUI.windows[6].SetActive(false);

				mainGUI.windows[1].SetActive(true);

			}

			else if (mainGUI.windows[2].activeSelf)

			{	

				Open_MainMenuWindow();

			}

			else if (mainGUI.windows[3].activeSelf)

			{

				// Leaving the garage drops whatever car was only being browsed. It restores the
				// last used car, paint and decal from prefs and rebuilds the model from
				// "GarageCar_<carNum>" at (5,0,0).
				garageManager.carNum = ObscuredPrefs.GetInt ("LastCarUsed");

				

				garageManager.carPaintNum = ObscuredPrefs.GetInt ("LastPaintUsed");

				garageManager.carDecalNum = ObscuredPrefs.GetInt ("LastDecalUsed");

				

				Destroy (garageManager.garageCar);

				

				garageManager.garageCar = Instantiate(Resources.Load("Prefabs/Garage_Cars/GarageCar_" + garageManager.carNum), new Vector3 (5, 0, 0), Quaternion.identity) as GameObject;

				

				// Started by name on garageManager, so the coroutine runs on that component rather
				// than on this one.
				garageManager.StartCoroutine ("FindCarBody");

				

				Open_MainMenuWindow();

			}

			else if (mainGUI.windows[4].activeSelf)

			{

				Open_MainMenuWindow();

			}

			else if (mainGUI.windows[11].activeSelf)

			{

				// Window 11 sits over window 10, so both close and the map selection window comes
				// back.
				mainGUI.windows[11].SetActive(false);

				mainGUI.windows[10].SetActive(false);

				Open_SelectMapWindow();

			}

            else if (!mainGUI.windows[11].activeSelf && mainGUI.windows[10].activeSelf)

            {

                // Resetting the flag means the next time window 10 opens it shows the waiting dots
                // instead of the error text.
                onlineError = false;

                

                if (mainGUI.windows[11].activeSelf)

                {

                    mainGUI.windows[11].SetActive(false);

                }

                

                mainGUI.windows[10].SetActive(false);

                

                Open_MainMenuWindow();

            }

            else if (mainGUI.windows[12].activeSelf)

			{

                // Window 13 is a popup inside the purchase window 12, so it is closed along with
                // it.
                if (mainGUI.windows[13].activeSelf)

                {

                    mainGUI.windows[13].SetActive(false);

                }

                Open_MainMenuWindow();

			}

		}

	

		// The interpolation factor is 3 times the frame time. At 60 fps that is 0.05, so the
		// camera is placed 5% of the way from camRot[0] toward the garage or menu target.
		if (mainGUI.windows[3].activeSelf)

		{

			Camera.main.transform.position = Vector3.Lerp(camRot[0].position, camRot[1].position, 3 * Time.deltaTime);

			Camera.main.transform.rotation = Quaternion.Lerp (camRot[0].rotation, camRot[1].rotation, 3 * Time.deltaTime);

		}

		else

		{

			Camera.main.transform.position = Vector3.Lerp(camRot[0].position, camRot[2].position, 3 * Time.deltaTime);

			Camera.main.transform.rotation = Quaternion.Lerp (camRot[0].rotation, camRot[2].rotation, 3 * Time.deltaTime);

		}

		

		// While window 10 is open, label 38 shows menuLabels[30] followed by 0 to 3 dots, or
		// menuLabels[31] once onlineError is set.
		if (mainGUI.windows[10].activeSelf && onlineError == false)

		{

			mainGUI.label[38].text = LangManager.menuLabels[30] + GetProcessingDots();

		}

		else if (mainGUI.windows[10].activeSelf && onlineError == true)

		{

			mainGUI.label[38].text = LangManager.menuLabels[31];

		}



    }

	

	/// <summary>
	/// Reloads saved state and picks which windows to show. Start, Accept_Name and Accept_Bonus all
	/// call it, so those flags are checked again after each popup.
	/// </summary>
	void Init_Menu ()

	{

		// Private Variables

		dailyBonus = ObscuredPrefs.GetInt ("DailyBonus");

		firstLaunch = ObscuredPrefs.GetInt ("FirstLaunch");

        welcomeBonus = ObscuredPrefs.GetInt("WelcomeBonus");

        mainGUI.label[1].text = ObscuredPrefs.GetString ("DriverName");

		moneyValue = ObscuredPrefs.GetInt ("MoneyValue");

		mainGUI.label[2].text = moneyValue.ToString ();

		// The back button is hidden on the main menu. The sub-window openers turn it on.
		mainGUI.backButton.SetActive (false);

		

		// Check if first run

		if (firstLaunch == 0)

		{

			// A first launch shows the name window (0) alone among windows 0 to 7.
			mainGUI.windows[0].SetActive (true);

			

			for (int i = 1; i < 8; i++)

			{

				mainGUI.windows[i].SetActive(false);

			}

			

			// Set initial sound mode

			soundMode = ObscuredPrefs.GetInt ("SoundMode");

			

			shadowMode = ObscuredPrefs.GetInt ("ShadowMode");

			

			vibroMode = ObscuredPrefs.GetInt ("VibroMode");

			

			// A stored 0 is treated as unset here, so the setting defaults to on and its display
			// is refreshed from the saved value.
			if (soundMode == 0)

			{

				soundMode = 1;

				

				ObscuredPrefs.SetInt ("SoundMode", soundMode);

				

				Settings_Sound (0);

			}

			

			if (shadowMode == 0)

			{

				shadowMode = 1;

				

				ObscuredPrefs.SetInt ("ShadowMode", soundMode);

				

				Settings_Shadows (0);

			}

			

			if (vibroMode == 0)

			{

				vibroMode = 1;

				

				ObscuredPrefs.SetInt ("VibroMode", soundMode);

				

				Settings_Vibro (0);

			}

			

			// The new ID only lives in memory until Accept_Name saves it.
			SetUniqueID();

		}

		else

		{

			dniwe = ObscuredPrefs.GetString("DNIWE");

			

			// Check if we got welcome bonus or daily bonus

			if (dailyBonus == 0)

			{

				// With no daily bonus taken, the bonus window shows the welcome amount of 5000 the
				// first time and 500 after that. These match what Accept_Bonus adds.
				if (welcomeBonus == 0)

				{

					mainGUI.label[29].text = LangManager.menuLabels[34];

					mainGUI.label[45].text = "5000";

				}

				else

				{

					mainGUI.label[29].text = LangManager.menuLabels[17];

					mainGUI.label[45].text = "500";

				}

				

				mainGUI.windows[5].SetActive (true);

				

				// Hides windows 0 to 3 and 6 to 8, so window 5 is the only one visible among 0 to
				// 8.
				for (int i = 0; i < 4; i++)

				{

					mainGUI.windows[i].SetActive(false);

				}

				

				for (int i = 6; i < 9; i++)

				{

					mainGUI.windows[i].SetActive(false);

				}

								

			}

			else

			{

				// The normal start shows the main window 1 with windows 7 and 8, and hides 0, 2 to
				// 5 and 9.
				mainGUI.windows[0].SetActive (false);

				mainGUI.windows[1].SetActive(true);

				mainGUI.windows[7].SetActive(true);

                mainGUI.windows[8].SetActive(true);

                

                for (int i = 2; i < 6; i++)

				{

					mainGUI.windows[i].SetActive(false);

                }

                

                mainGUI.windows[9].SetActive(false);

			}

			

			// Every launch after the first tries to upload the last played track's score.
			UpdateOnlineScores ();

			

			// Ads run only when isAdsFree is 0. An existing banner is shown again instead of being
			// created twice. The interstitial is preloaded on every platform except iPhone.
			if (AdsManager.isAdsFree == 0)

			{

				if (AdsManager.banner == null)

				{

					if (Application.platform == RuntimePlatform.IPhonePlayer)

					{

						AdsManager.CreateBanneriOS();

					}

					else

					{

						AdsManager.CreateBanner();

					}

				}

				else

				{

					AdsManager.banner.Show ();

				}

				

				if (Application.platform != RuntimePlatform.IPhonePlayer)

				{

					AdsManager.LoadInterstitial();

				}

			}

		}

	}

	

	// Inits how much money is needed for new track and is it bought or not

	void Init_Bought_Tracks ()

	{

		// Tracks 0 and 1 are owned by default. Only entries 2 to 5 are read from prefs below.
		trackBought = new ObscuredInt [6] {1,1,0,0,0,0};

		// 0, 0, 100k, 300k, 500k, 700k

		trackPrice = new ObscuredInt [6] {0,0,100000,300000,500000,700000};

		// The score arrays are sized from trackBought, so all six per-track arrays have the same
		// length.
		trackBestScore = new ObscuredInt[trackBought.Length];

		trackLastScore  = new ObscuredInt[trackBought.Length];

		myOnlineBest  = new ObscuredInt[trackBought.Length];

		// Cycling track array and check if one of the tracks is bought

		for (int i = 2; i <= trackBought.Length - 1; i++)

		{

			// An entry missing from prefs reads as 0, which means the track is not bought.
			trackBought[i] = ObscuredPrefs.GetInt("Track_Bought_" + i);

		}

		

		for (int i = 0; i < trackBought.Length; i++)

		{

			trackBestScore[i] = ObscuredPrefs.GetInt("Track_" + i + "_Best_Score");

			trackLastScore[i] = ObscuredPrefs.GetInt("Track_" + i + "_Last_Score");

		}

		

		// Keep best score at least as high as last score

		for (int i = 0; i < trackBought.Length; i++)

		{

			// If a run saved last score 1500 over a best of 1200, the best becomes 1500 and is
			// written back.
			if (trackLastScore[i] > trackBestScore[i])

			{

				trackBestScore[i] = trackLastScore[i];

				ObscuredPrefs.SetInt ("Track_" + i + "_Best_Score", trackLastScore[i]);

			}

		}

		

		for (int i = 0; i < trackBought.Length; i++)

		{

			myOnlineBest[i] = ObscuredPrefs.GetInt("Track_" + i + "_Best_Score_Online");

		}

	}

	

	// Function called on Quit button click - Shows an ad if needed, then quits

	public void Game_Quit ()

	{

		// With ads on, the interstitial is requested and the app quits one second later through
		// ShowAdAndQuit. Without ads it quits at once.
		if (AdsManager.isAdsFree == 0)

		{

			AdsManager.ShowInterstitial();

			

			StartCoroutine ("ShowAdAndQuit", 1.0f);

		}

		else

		{

			Application.Quit ();

		}

	}

	

	// Changing Sound state and saving it

	public void Settings_Sound (int soundID)

	{

		// soundID 0 only refreshes the display for the stored mode. soundID 1 flips the mode,
		// saves it and refreshes. A stored value other than 0 or 1 matches no branch.
		soundMode = ObscuredPrefs.GetInt ("SoundMode");

		

		if ((soundMode == 0) && (soundID == 0))

		{

			mainGUI.label[34].text = LangManager.settingsLabels[1];

			

			// The mode doubles as the listener volume, so 0 mutes everything and 1 is full volume.
			AudioListener.volume = soundMode;

			

			mainGUI.settingsImages[0].sprite = Resources.Load <Sprite>("Sprites/Icons/Speaker_OFF");

		}

		

		else if ((soundMode == 1) && (soundID == 0))

		{

			mainGUI.label[34].text = LangManager.settingsLabels[0];

			

			AudioListener.volume = soundMode;

			

			mainGUI.settingsImages[0].sprite = Resources.Load <Sprite>("Sprites/Icons/Speaker_ON");

		}

		

		if ((soundMode == 0) && (soundID == 1))

		{

			mainGUI.label[34].text = LangManager.settingsLabels[0];

			

			soundMode = 1;

			

			AudioListener.volume = soundMode;

			

			ObscuredPrefs.SetInt ("SoundMode", soundMode);

			

			mainGUI.settingsImages[0].sprite = Resources.Load <Sprite>("Sprites/Icons/Speaker_ON");

		}

	

		else if ((soundMode == 1) && (soundID == 1))

		{

			mainGUI.label[34].text = LangManager.settingsLabels[1];

			

			soundMode = 0;

			

			AudioListener.volume = soundMode;

			

			ObscuredPrefs.SetInt ("SoundMode", soundMode);

			

			mainGUI.settingsImages[0].sprite = Resources.Load <Sprite>("Sprites/Icons/Speaker_OFF");

		}

	}

	

	// Changing Soft Shadow state and saving it

	public void Settings_Shadows (int shadowsID)

	{

		// Uses the same 0-refresh and 1-toggle convention as Settings_Sound.
		shadowMode = ObscuredPrefs.GetInt ("ShadowMode");

		

		if ((shadowMode == 0) && (shadowsID == 0))

		{

			mainGUI.label[35].text = LangManager.settingsLabels[3];

			

			// The mode is used directly as the quality level index, so off selects level 0 and on
			// selects level 1 of the project's quality list. The true argument also applies the
			// expensive changes.
			QualitySettings.SetQualityLevel (shadowMode, true);

			

			mainGUI.settingsImages[1].sprite = Resources.Load <Sprite>("Sprites/Icons/Shadows_OFF");

		}

		

		else if ((shadowMode == 1) && (shadowsID == 0))

		{

			mainGUI.label[35].text = LangManager.settingsLabels[2];

			

			QualitySettings.SetQualityLevel (shadowMode, true);

			

			mainGUI.settingsImages[1].sprite = Resources.Load <Sprite>("Sprites/Icons/Shadows_ON");

		}

		

		if ((shadowMode == 0) && (shadowsID == 1))

		{

			mainGUI.label[35].text = LangManager.settingsLabels[2];

			

			shadowMode = 1;

			

			QualitySettings.SetQualityLevel (shadowMode, true);

			

			ObscuredPrefs.SetInt ("ShadowMode", shadowMode);

			

			mainGUI.settingsImages[1].sprite = Resources.Load <Sprite>("Sprites/Icons/Shadows_ON");

		}

	

		else if ((shadowMode == 1) && (shadowsID == 1))

		{

			mainGUI.label[35].text = LangManager.settingsLabels[3];

			

			shadowMode = 0;

			

			QualitySettings.SetQualityLevel (shadowMode, true);

			

			ObscuredPrefs.SetInt ("ShadowMode", shadowMode);

			

			mainGUI.settingsImages[1].sprite = Resources.Load <Sprite>("Sprites/Icons/Shadows_OFF");

		}

	}

	

	// Changing Vibro state and saving it

	public void Settings_Vibro (int vibroID)

	{

		// Uses the same convention as the other settings, but it only stores the choice and
		// updates the label and icon.
		vibroMode = ObscuredPrefs.GetInt ("VibroMode");

		

		if ((vibroMode == 0) && (vibroID == 0))

		{

			mainGUI.label[36].text = LangManager.settingsLabels[5];

			

			mainGUI.settingsImages[2].sprite = Resources.Load <Sprite>("Sprites/Icons/Vibro_OFF");

		}

		

		else if ((vibroMode == 1) && (vibroID == 0))

		{

			mainGUI.label[36].text = LangManager.settingsLabels[4];

			

			mainGUI.settingsImages[2].sprite = Resources.Load <Sprite>("Sprites/Icons/Vibro_ON");

		}

		

		if ((vibroMode == 0) && (vibroID == 1))

		{

			mainGUI.label[36].text = LangManager.settingsLabels[4];

			

			vibroMode = 1;

			

			ObscuredPrefs.SetInt ("VibroMode", vibroMode);

			

			mainGUI.settingsImages[2].sprite = Resources.Load <Sprite>("Sprites/Icons/Vibro_ON");

		}

	

		else if ((vibroMode == 1) && (vibroID == 1))

		{

			mainGUI.label[36].text = LangManager.settingsLabels[5];

			

			vibroMode = 0;

			

			ObscuredPrefs.SetInt ("VibroMode", vibroMode);

			

			mainGUI.settingsImages[2].sprite = Resources.Load <Sprite>("Sprites/Icons/Vibro_OFF");

		}

	}

	

	// Changing Camera Distance and saving

	public void Settings_Camera_Distance_Plus ()

	{

		// Starting from the default 40, repeated presses give 45, 50 and so on up to 75. The value
		// is saved and shown even when the cap blocks the step.
		if (cameraDistance < 75)

		{

			cameraDistance += 5;

		}

		

		ObscuredPrefs.SetFloat ("CameraDistance", cameraDistance);

		

		mainGUI.label[37].text = cameraDistance.ToString (); 

	}

	

	public void Settings_Camera_Distance_Minus ()

	{

		// Steps down by 5 and stops at 20. It saves and shows the value every time.
		if (cameraDistance > 20)

		{

			cameraDistance -= 5;

		}

		

		ObscuredPrefs.SetFloat ("CameraDistance", cameraDistance);

		

		mainGUI.label[37].text = cameraDistance.ToString (); 

	}

	

	#region MENU_CONTROL

	

	/// <summary>
	/// Shows the main window with windows 7 and 8 and hides the other sub-windows. Windows 10 and
	/// 13 are not touched here, so callers close them first.
	/// </summary>
	public void Open_MainMenuWindow ()

	{	

		mainGUI.windows[1].SetActive(true);

		mainGUI.windows[2].SetActive(false);

		mainGUI.windows[3].SetActive(false);

		mainGUI.windows[4].SetActive(false);

		mainGUI.windows[6].SetActive(false);

		mainGUI.windows[7].SetActive(true);

		mainGUI.windows[8].SetActive(true);

		mainGUI.windows[11].SetActive(false);

		mainGUI.windows[12].SetActive(false);

        

        mainGUI.backButton.SetActive (false);

        

        AdsManager.ShowBanner();

    }

	

	public void Open_SelectMapWindow ()

	{

		mainGUI.windows[1].SetActive(false);

		mainGUI.windows[2].SetActive(true);

		mainGUI.windows[3].SetActive(false);

		mainGUI.windows[4].SetActive(false);

		mainGUI.windows[6].SetActive(false);

		mainGUI.windows[7].SetActive(true);

		mainGUI.windows[8].SetActive(true);

		mainGUI.windows[11].SetActive(false);

		mainGUI.windows[12].SetActive(false);

		

		mainGUI.backButton.SetActive (true);

		

		// Opening the map window moves trackNum from 0 to 1. Track 0 is only reached with
		// Track_Previous.
		if (trackNum <= 0)

		{

			trackNum = 1;

		}

		

		// The track sprite and both score labels come from the current trackNum.
		mainGUI.trackImage.sprite = Resources.Load <Sprite>("Sprites/TrackSprites/Track_" + trackNum);

		mainGUI.label[3].text = trackBestScore[trackNum].ToString();

		mainGUI.label[4].text = trackLastScore[trackNum].ToString();

		

		// An owned track shows the Go button. Otherwise the Buy button is shown together with the
		// track's price.
		if (trackBought[trackNum] == 1)

		{

			mainGUI.trackGoButton.SetActive(true);

			mainGUI.trackBuyButton.SetActive(false);

		}

		else

		{

			mainGUI.trackGoButton.SetActive(false);

			mainGUI.trackBuyButton.SetActive(true);

			mainGUI.label[5].text = trackPrice[trackNum].ToString();

		}

		

		mainGUI.label[49].text = LangManager.trackNames[trackNum];

		

		AdsManager.HideBanner();

	}

	

	public void Open_GarageWindow ()

	{

		mainGUI.windows[1].SetActive(false);

		mainGUI.windows[2].SetActive(false);

		mainGUI.windows[3].SetActive(true);

		mainGUI.windows[4].SetActive(false);

		mainGUI.windows[6].SetActive(false);

		mainGUI.windows[7].SetActive(true);

		mainGUI.windows[8].SetActive(true);

		mainGUI.windows[11].SetActive(false);

		mainGUI.windows[12].SetActive(false);

		

		mainGUI.backButton.SetActive (true);

		

		// Paint and decal buttons only appear when the current car is owned. The paint and decal
		// prices are indexed by the paint or decal number alone, not by car.
		if ((garageManager.carPaintBought[garageManager.carNum][garageManager.carPaintNum] == 1) && (garageManager.carBought[garageManager.carNum] == 1))

		{

			mainGUI.carPaintBuyButton.SetActive(false);

			mainGUI.carPaintUseButton.SetActive(true);

		}

		else if ((garageManager.carPaintBought[garageManager.carNum][garageManager.carPaintNum] == 0) && (garageManager.carBought[garageManager.carNum] == 1))

		{

			mainGUI.label[10].text = garageManager.carPaintPrice[garageManager.carPaintNum].ToString();

			mainGUI.carPaintBuyButton.SetActive(true);

			mainGUI.carPaintUseButton.SetActive(false);

		}

		else

		{

			mainGUI.carPaintBuyButton.SetActive(false);

			mainGUI.carPaintUseButton.SetActive(false);

		}

		

		if ((garageManager.carDecalBought[garageManager.carNum][garageManager.carDecalNum] == 1) && (garageManager.carBought[garageManager.carNum] == 1))

		{

			mainGUI.carDecalBuyButton.SetActive(false);

			mainGUI.carDecalUseButton.SetActive(true);

		}

		else if ((garageManager.carDecalBought[garageManager.carNum][garageManager.carDecalNum] == 0) && (garageManager.carBought[garageManager.carNum] == 1))

		{

			mainGUI.label[11].text = garageManager.carDecalPrice[garageManager.carDecalNum].ToString();

			mainGUI.carDecalBuyButton.SetActive(true);

			mainGUI.carDecalUseButton.SetActive(false);

		}

		else

		{

			mainGUI.carDecalBuyButton.SetActive(false);

			mainGUI.carDecalUseButton.SetActive(false);

		}

		

		// A carBought value other than 0 or 1 leaves both car buttons as they were.
		if (garageManager.carBought[garageManager.carNum] == 1)

		{

			mainGUI.carBuyButton.SetActive(false);

			mainGUI.carUseButton.SetActive(true);

		}

		else if (garageManager.carBought[garageManager.carNum] == 0)

		{

			mainGUI.label[9].text = garageManager.carPrice[garageManager.carNum].ToString();

			mainGUI.carBuyButton.SetActive(true);

			mainGUI.carUseButton.SetActive(false);

		}

		

		mainGUI.label[33].text = LangManager.carNames[garageManager.carNum];

		

		AdsManager.HideBanner();

	}

	

	public void Open_OptionsWindow ()

	{

		mainGUI.windows[1].SetActive(false);

		mainGUI.windows[2].SetActive(false);

		mainGUI.windows[3].SetActive(false);

		mainGUI.windows[4].SetActive(true);

		mainGUI.windows[6].SetActive(false);

		// Unlike the other sub-windows, options also hides windows 7 and 8.
		mainGUI.windows[7].SetActive(false);

		mainGUI.windows[8].SetActive(false);

		mainGUI.windows[11].SetActive(false);

		mainGUI.windows[12].SetActive(false);

		

		mainGUI.backButton.SetActive (true);

		

		AdsManager.HideBanner();

    }

	

	public void Open_Leaderboard ()

	{

		// With trackNum 0 only the banner is hidden. This happens when the map window was never
		// opened since launch, or the player stepped back to track 0.
		if (trackNum != 0)

		{

			// An unregistered player is sent to registration while window 10 opens with no score
			// request. A registered one fetches the board and their own score and saves the track
			// under "OnlineTrackNum".
			if (isRegistered == 0)

			{

				logReg.Register();

				

				mainGUI.windows[10].SetActive(true);

				mainGUI.windows[2].SetActive(false);

				mainGUI.windows[7].SetActive(false);

				mainGUI.windows[8].SetActive(false);

				mainGUI.windows[11].SetActive(false);

                mainGUI.windows[12].SetActive(false);

            }

			else

			{

				mainGUI.windows[10].SetActive(true);

				mainGUI.windows[2].SetActive(false);

				mainGUI.windows[7].SetActive(false);

				mainGUI.windows[8].SetActive(false);

				mainGUI.windows[11].SetActive(false);

                mainGUI.windows[12].SetActive(false);

                logReg.GetScores(trackNum);

                logReg.GetMyScore(trackNum);

                ObscuredPrefs.SetInt("OnlineTrackNum", trackNum);

            }

			

			mainGUI.label[44].text = LangManager.menuLabels[38] + trackNum + LangManager.menuLabels[44];

		}

		

		AdsManager.HideBanner();

	}

	

	public void Open_InAppPurchases ()

	{

		mainGUI.windows[1].SetActive(false);

		mainGUI.windows[2].SetActive(false);

		mainGUI.windows[3].SetActive(false);

		mainGUI.windows[4].SetActive(false);

		mainGUI.windows[6].SetActive(false);

		mainGUI.windows[7].SetActive(false);

		mainGUI.windows[8].SetActive(false);

		mainGUI.windows[11].SetActive(false);

        mainGUI.windows[12].SetActive(true);

		

		mainGUI.backButton.SetActive (true);

		

		AdsManager.HideBanner();

	}

	

	#endregion	

	

	#region POPUP_MENU_CONTROLS

	

	// Engaged when player enters his name and lets it be taken

	public void Accept_Name ()

	{

		// Saves the name and sets FirstLaunch to 1 before calling Init_Menu, so that call takes
		// the returning-player path and moves past the name window.
		if (mainGUI.driverNameInput.text != string.Empty || mainGUI.driverNameInput.text.Contains(" "))

		{

			ObscuredPrefs.SetString("DriverName", mainGUI.driverNameInput.text);

			

			mainGUI.label[1].text = ObscuredPrefs.GetString ("DriverName");

			

			ObscuredPrefs.SetInt ("FirstLaunch", 1);

			

			ObscuredPrefs.SetString("DNIWE", dniwe);

			

			Init_Menu();

			

			logReg.Register();

		}

	}

	

	// Engaged when player accepts bonus of Daily of Welcome, cheat variables are protected

	public void Accept_Bonus ()

	{

        // Re-reads money from prefs so the bonus is added to the saved value.
        moneyValue = ObscuredPrefs.GetInt("MoneyValue");

		

		// The welcome bonus sets both flags. The next Init_Menu then skips the bonus window, so
		// the daily bonus does not pay on the same launch. For example, 1200 becomes 6200.
		if (welcomeBonus == 0)

		{

			moneyValue += 5000;

			

			ObscuredPrefs.SetInt("MoneyValue", moneyValue);

		

			ObscuredPrefs.SetInt ("WelcomeBonus", 1);

			

			// Also setting daily bonus to one so bonus will be processed next day

			ObscuredPrefs.SetInt ("DailyBonus", 1);

		}

		else

		{

            // The daily bonus adds 500 and marks it taken.
            moneyValue += 500;

            

			ObscuredPrefs.SetInt("MoneyValue", moneyValue);

		

			ObscuredPrefs.SetInt ("DailyBonus", 1);

		}

		

		// Init_Menu reloads the flags and money and now shows the main menu.
		Init_Menu();

	}

	

	// Answer of the quit question: 0 quits, anything else returns to the main menu

	public void Game_Quit_Ask (int QuitAnswer)

	{

		// An answer of 0 quits at once, with no ad, unlike Game_Quit.
		if (QuitAnswer == 0)

		{

			Application.Quit ();

		}

		

		else

		{

			mainGUI.windows[6].SetActive(false);

			mainGUI.windows[1].SetActive(true);

		}

	}

	

	// Back Button from windows on top left

	public void Back_Button ()

	{

		// Same decision chain as the Escape handling in Update.
		if (mainGUI.windows[1].activeSelf)

		{

			mainGUI.windows[1].SetActive(false);

			mainGUI.windows[6].SetActive(true);

		}

		else if (mainGUI.windows[6].activeSelf)

		{

			mainGUI.windows[6].SetActive(false);

			mainGUI.windows[1].SetActive(true);

		}

		else if (mainGUI.windows[2].activeSelf)

		{	

			Open_MainMenuWindow();

		}

		else if (mainGUI.windows[3].activeSelf)

		{

			garageManager.carNum = ObscuredPrefs.GetInt ("LastCarUsed");

				

			garageManager.carPaintNum = ObscuredPrefs.GetInt ("LastPaintUsed");

			garageManager.carDecalNum = ObscuredPrefs.GetInt ("LastDecalUsed");

				

			Destroy (garageManager.garageCar);

				

			garageManager.garageCar = Instantiate(Resources.Load("Prefabs/Garage_Cars/GarageCar_" + garageManager.carNum), new Vector3 (5, 0, 0), Quaternion.identity) as GameObject;

				

			garageManager.StartCoroutine ("FindCarBody");

				

			Open_MainMenuWindow();

		}

		else if (mainGUI.windows[4].activeSelf)

		{

			Open_MainMenuWindow();

		}

		else if (mainGUI.windows[11].activeSelf)

		{

			mainGUI.windows[11].SetActive(false);

			mainGUI.windows[10].SetActive(false);

			Open_SelectMapWindow();

		}

		else if (!mainGUI.windows[11].activeSelf && mainGUI.windows[10].activeSelf)

		{

			onlineError = false;

			

			if (mainGUI.windows[11].activeSelf)

			{

				mainGUI.windows[11].SetActive(false);

			}

			

			mainGUI.windows[10].SetActive(false);

			

			Open_MainMenuWindow();

		}

		else if (mainGUI.windows[12].activeSelf) // Purchasing windows

		{

			if (mainGUI.windows[13].activeSelf)

			{

				mainGUI.windows[13].SetActive(false); 

			}

			Open_MainMenuWindow();

		}

	}

	

	#endregion

	

	#region MAP_BUTTONS_AND_DATA

	

	public void Track_Previous ()

	{

		// trackNum only goes down to 0.
		if (trackNum != 0)

		{

			trackNum--;

			

			mainGUI.label[49].text = LangManager.trackNames[trackNum];

				

			mainGUI.trackImage.sprite = Resources.Load <Sprite>("Sprites/TrackSprites/Track_" + trackNum);

				

			// Track_GetScores reads the arrays at the new index, so trackNum has to be changed
			// first.
			Track_GetScores();

				

			if (trackBought[trackNum] == 1)

			{

				mainGUI.trackGoButton.SetActive(true);

				mainGUI.trackBuyButton.SetActive(false);

			}

			else

			{

				mainGUI.trackGoButton.SetActive(false);

				mainGUI.trackBuyButton.SetActive(true);

				mainGUI.label[5].text = trackPrice[trackNum].ToString();

			}

		}

	}

	

	public void Track_Next ()

	{

		// 5 is the last index of the six track arrays.
		if (trackNum < 5)

		{

			trackNum++;

			

			mainGUI.label[49].text = LangManager.trackNames[trackNum];

				

			mainGUI.trackImage.sprite = Resources.Load <Sprite>("Sprites/TrackSprites/Track_" + trackNum);

				

			Track_GetScores();

				

			if (trackBought[trackNum] == 1)

			{

				mainGUI.trackGoButton.SetActive(true);

				mainGUI.trackBuyButton.SetActive(false);

			}

			else

			{

				mainGUI.trackGoButton.SetActive(false);

				mainGUI.trackBuyButton.SetActive(true);

				mainGUI.label[5].text = trackPrice[trackNum].ToString();

			}

		}

	}

	

	public void Track_Go ()

	{

		// Window 9 is the loading screen. Update fills its label from asyncLoad from now on.
		mainGUI.windows[9].SetActive(true);

		

		// The scene name is "02_Track_" followed by the index, so track 3 loads "02_Track_3".
		asyncLoad = Application.LoadLevelAsync ("02_Track_" + trackNum);

		

		StartCoroutine ("AsyncLoading", 0.0f);

	}

	

	public void Track_Buy ()

	{

		// Requires an unowned track and enough money, and does nothing otherwise. With 150000
		// money, buying track 2 for 100000 leaves 50000, and both the money and the purchase are
		// saved.
		if ((trackBought[trackNum] == 0) && (moneyValue >= trackPrice[trackNum]))

		{

			moneyValue -= trackPrice[trackNum];

			

			ObscuredPrefs.SetInt ("MoneyValue", moneyValue);

			

			trackBought[trackNum] = 1;

			

			ObscuredPrefs.SetInt ("Track_Bought_" + trackNum, 1);

			

			mainGUI.label[2].text = moneyValue.ToString();

			

			mainGUI.trackGoButton.SetActive(true);

			mainGUI.trackBuyButton.SetActive(false);

		}

	}

	

	void Track_GetScores ()

	{

		mainGUI.label[3].text = trackBestScore[trackNum].ToString();

		mainGUI.label[4].text = trackLastScore[trackNum].ToString();

	}

	

	#endregion

	

	#region OTHER

	

	IEnumerator AsyncLoading ()

	{

		// Yields the load operation until it reports done.
		while (!asyncLoad.isDone)

		{

			yield return (asyncLoad);

		}

	}

	

	// Generates 32 symbols unique ID

	public string SetUniqueID ()

	{

		// Builds 32 random picks from charsymbols. Random.Range with int bounds excludes the upper
		// bound, so indices run 0 to 35. The result is kept in dniwe and also returned.
		dniwe = string.Empty;

		

		for (int i = 0; i < 32; i++)

		{

			dniwe += charsymbols[Random.Range(0, charsymbols.Length)];

		}

		

		return dniwe;

	}

	

	string GetProcessingDots ()

	{

		string ellipsis = string.Empty;

		

		// The dot count cycles 0 to 3 at three steps per second. At 2.2 seconds, 6.6 % 4 is 2.6,
		// which floors to 2 dots.
		for (int ellipsisCount = Mathf.FloorToInt(Time.timeSinceLevelLoad * 3 % 4), i=0; i<ellipsisCount; i++)

		{

			ellipsis += ".";

		}

		

		return ellipsis;		

	}

	

	// Uploading the stats on the server

	public void UpdateOnlineScores ()

	{

		// Works on the track and car stored under "LastTrack" and "LastCar" by play outside this
		// class.
		isRegistered = ObscuredPrefs.GetInt("RegisteredDriver");

		

		ObscuredInt lastTrackUsed = ObscuredPrefs.GetInt("LastTrack");

		ObscuredInt myLastPlayedCar = ObscuredPrefs.GetInt ("LastCar");

		ObscuredInt myBestTrackScore = ObscuredPrefs.GetInt("Track_" + lastTrackUsed + "_Best_Score");

		ObscuredInt latestTrackScore = ObscuredPrefs.GetInt("Track_" + lastTrackUsed + "_Last_Score");

		ObscuredInt platform;

		

		// Uploads only when the latest score beats the one already sent. For example, online best
		// 1000 and latest 1500 send 1500 and record it locally first.
		if (myOnlineBest[lastTrackUsed] < latestTrackScore)

		{

			myBestTrackScore = latestTrackScore;

			

			myOnlineBest[lastTrackUsed] = latestTrackScore;

			

			ObscuredPrefs.SetInt ("Track_" + lastTrackUsed + "_Best_Score", myBestTrackScore);

			

			ObscuredPrefs.SetInt ("Track_" + lastTrackUsed + "_Best_Car", myLastPlayedCar);

			

			ObscuredPrefs.SetInt ("Track_" + lastTrackUsed + "_Best_Score_Online", myBestTrackScore);

			

			Debug.Log ("Trying to update scores");

			

			// Finding is it Android, iOS or WinPhone

			if (Application.platform == RuntimePlatform.Android)

			{

				platform = 0;

			}

			else if (Application.platform == RuntimePlatform.IPhonePlayer)

			{

				platform = 1;

			}

			

			else if (Application.platform == RuntimePlatform.WP8Player)

			{

				platform = 2;

			}

			else

			{

				platform = 3;

			}

			

			// Registering if it is not

			if (isRegistered == 0)

			{

				logReg.Register();

				

				Debug.Log ("Player is not registered. Registering...");

			}

			else if (isRegistered == 1)

			{

				logReg.AddScores (lastTrackUsed, myBestTrackScore, myLastPlayedCar, platform);

				

				Debug.Log ("Player is registered. Uploading scores");

			}

		}

		else

		{ Debug.Log ("There is no scores to update"); }

	}

	

	/// <summary>
	/// Same upload rule as UpdateOnlineScores, but for the given track. The car is the one stored
	/// as that track's best car, not the last one driven.
	/// </summary>
	public void UpdateMyScores (int track)

	{

		Debug.Log ("Update My Scores: " + track);

		

		isRegistered = ObscuredPrefs.GetInt("RegisteredDriver");

		

		ObscuredInt myLastPlayedCar = ObscuredPrefs.GetInt ("Track_" + track + "_Best_Car");

		ObscuredInt myBestTrackScore = ObscuredPrefs.GetInt("Track_" + track + "_Best_Score");

		ObscuredInt latestTrackScore = ObscuredPrefs.GetInt("Track_" + track + "_Last_Score");

		ObscuredInt platform;

		

		if (myOnlineBest[track] < latestTrackScore)

		{

			myBestTrackScore = latestTrackScore;

			

			myOnlineBest[track] = latestTrackScore;

			

			ObscuredPrefs.SetInt ("Track_" + track + "_Best_Score", myBestTrackScore);

			

			ObscuredPrefs.SetInt ("Track_" + track + "_Best_Car", myLastPlayedCar);

			

			ObscuredPrefs.SetInt ("Track_" + track + "_Best_Score_Online", myBestTrackScore);

			

			Debug.Log ("Trying to update my score");

			

			// Finding is it Android, iOS or WinPhone

			if (Application.platform == RuntimePlatform.Android)

			{

				platform = 0;

			}

			else if (Application.platform == RuntimePlatform.IPhonePlayer)

			{

				platform = 1;

			}

			

			else if (Application.platform == RuntimePlatform.WP8Player)

			{

				platform = 2;

			}

			else

			{

				platform = 3;

			}

			

			// Registering if it is not

			if (isRegistered == 0)

			{

				logReg.Register();

				

				Debug.Log ("Player is not registered. Registering...");

			}

			else if (isRegistered == 1)

			{

				logReg.AddScores(track, myBestTrackScore, myLastPlayedCar, platform);

				

				Debug.Log ("Player is registered. Uploading my score");

			}

		}

	}

	

	public void RateUs ()

	{

		// Opens the store page for the current platform. Other platforms do nothing.
		if (Application.platform == RuntimePlatform.Android)

		{

			Application.OpenURL("market://details?id=com.galvaVex.CarManiaDriftRacing");

		}

		

		else if (Application.platform == RuntimePlatform.IPhonePlayer)

		{

			Application.OpenURL("");

		}

		

		else if (Application.platform == RuntimePlatform.WP8Player)

		{

			Application.OpenURL("http://windowsphone.com/s?appid=YOUR_WINDOWS_PHONE_APP_ID");

		}

	}

	

	// Called on Buy button after purchasing something

	public void Close_PurchaseInfoWindow ()

	{

		// Closes only the popup. The purchase window 12 stays open.
		mainGUI.windows[13].SetActive(false);

	}



    /// <summary>
    /// Waits the given seconds before quitting, which gives the interstitial from Game_Quit time to
    /// appear.
    /// </summary>
    IEnumerator ShowAdAndQuit(float waitTime)

    {

        yield return new WaitForSeconds(waitTime);

        Application.Quit();

    }



    #endregion

}

// The start: does Unity's part for the game's scripts. Builds the build's scenes in code with the objects and
// inspector references the scripts expect, registers the prefabs and blank placeholder art, loads scene 0,
// runs the frames and takes the player's commands, printing the windows and texts that changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
	/// <summary>
	/// Holds the windows that Window made for the scene now built. Changes reports them as opened
	/// or closed by activeSelf, and Build empties the list before each scene because all of that
	/// scene's objects are new.
	/// </summary>
	static List<GameObject> windows = new List<GameObject>();
	/// <summary>
	/// Holds the state Changes last printed for each object, so each call prints only the
	/// differences. It is emptied at each scene build so the new scene is reported from scratch.
	/// </summary>
	static Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

	// The leaderboard's address: the first argument, else LEADERBOARD_URL, else this machine's port 8080
	static void Main (string[] args)
	{
		Start(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("LEADERBOARD_URL") ?? "http://127.0.0.1:8080/");
		Console.Write(Changes());
		string line;
		// Each command read from standard input is echoed with "> ", run, and followed by what
		// changed. The loop ends at the end of input or once the game has set Application.quit.
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Do(line);
			Console.Write(Changes());
		}
	}

	public static void Start (string server)
	{
		// Scene 0 is the intro, 1 the main menu, and 2 to 7 are tracks 0 to 5, so Build subtracts
		// 2 from a track's level: level 4 is track 2.
		Host.scenes = new List<string> { "00_Intro", "01_MainMenu" };
		for (int track = 0; track < 6; track++)
			Host.scenes.Add("02_Track_" + track);
		Host.build = level => Build(level, server);
		// Assets must run before Host.Start, because scene 0's MainGameManager takes the Car_0
		// prefab from Resources while it is being built.
		Assets();
		Host.Start();
		// The first frame's changes are printed as the intro's. The loop then runs frames without
		// printing until the intro loads the menu, so Start returns with scene 1 loaded.
		Host.Frame();
		Console.Write(Changes());
		while (Application.loadedLevel != 1)
			Host.Frame();
	}

	// A command, then one second of frames
	public static void Do (string line)
	{
		// The count 2 splits at the first space only: "drift 4000" gives "drift" and "4000", and
		// "type " gives an empty rest, which empties the name input.
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		float seconds = 1;
		if (words[0] == "Escape")
			Host.keys.Add(KeyCode.Escape);
		else if (words[0] == "type")
			Object.FindObjectOfType<mGUI>().driverNameInput.text = rest;
		else if (words[0] == "cross")
			Cross(rest);
		else if (words[0] == "drift")
			Object.FindObjectOfType<RCCCarControllerV2>().myCurScore += float.Parse(rest);
		else if (words[0] == "wait")
			seconds = float.Parse(rest);
		else
			Press(words[0], rest);
		// Frames run until their steps reach the given seconds, stopping early if the game quits;
		// if Host.step were 0.25, "wait 0.3" would run frames 0 and 1, both below 1.2.
		for (int frame = 0; frame < seconds / Host.step && !Application.quit; frame++)
			Host.Frame();
	}

	// A button: the public method of that name on the behaviour in the loaded scene that has it
	static void Press (string methodName, string number)
	{
		// Every behaviour of every object is searched in Host.objects order, and only methods
		// declared on the behaviour's own type count; the first match wins. A non-empty argument
		// must parse as an int, as in "Game_Quit_Ask 1", or int.Parse throws.
		foreach (MonoBehaviour behaviour in Host.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method != null)
			{
				Host.Call(behaviour, method, number == "" ? null : int.Parse(number));
				return;
			}
		}
		Console.WriteLine("No button " + methodName);
	}

	// The car's body enters the trigger of that name
	static void Cross (string name)
	{
		// Only an active object of that name counts. When its collider is disabled, nothing is
		// sent and nothing is printed.
		GameObject trigger = Host.objects.Find(o => o.name == name && o.activeInHierarchy);
		if (trigger == null)
			Console.WriteLine("No trigger " + name);
		else if (trigger.GetComponent<Collider>().enabled)
			trigger.SendMessage("OnTriggerEnter", GameObject.FindWithTag("CarBody").GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
	}

	// The windows that opened or closed, and the texts, pictures and car looks that changed since the last call
	public static string Changes ()
	{
		StringBuilder changes = new StringBuilder();
		foreach (GameObject o in Host.objects)
		{
			Text text = o.GetComponent<Text>();
			Image image = o.GetComponent<Image>();
			MeshRenderer body = o.GetComponent<MeshRenderer>();
			// Text wins over Image, and Image over being a window: a text gives its text, an image
			// gives its sprite's name or "" when it has none, a window gives "opened" or "closed",
			// and any other object gives null, which is never printed.
			string state = text != null ? text.text : image != null ? image.sprite?.name ?? "" : windows.Contains(o) ? (o.activeSelf ? "opened" : "closed") : null;
			// A car body's state is its paint and decal texture names, for example
			// "Car_Paints/Car_1_Color_1, Car_Decals/Car_1_Decal_0", and it replaces any state set
			// above.
			if (body != null)
				state = body.material.GetTexture("_MainTex")?.name + ", " + body.material.GetTexture("_DecalTex")?.name;
			shown.TryGetValue(o, out string before);
			// An object seen for the first time is printed only if it shows something, so a new
			// scene lists no empty texts and no closed windows. After that, any difference prints,
			// even a text turning empty. Line breaks become spaces, so "Select\nTrack" prints as
			// "label[14]: Select Track".
			if (state != before && (before != null || state != "" && state != "closed"))
				changes.AppendLine(o.name + ": " + state.Replace("\n", " "));
			shown[o] = state;
		}
		return changes.ToString();
	}

	static void Build (int level, string server)
	{
		windows.Clear();
		shown.Clear();
		if (level == 0)
			Intro();
		else if (level == 1)
			Menu(server);
		else
			Track(level - 2);
	}

	static void Intro ()
	{
		new GameObject("Intro").AddComponent<Intro>();
		new GameObject("LangManager").AddComponent<LangManager>();
		new GameObject("AdsManager").AddComponent<AdsManager>();
		GameObject audio = new GameObject("AudioManager");
		audio.AddComponent<AudioSource>();
		AudioManager audioManager = audio.AddComponent<AudioManager>();
		audioManager.MainMenuMusic = new AudioClip[] { new AudioClip { name = "MainMenuMusic" } };
		audioManager.TrackMusic = new AudioClip[3];
		for (int i = 0; i < 3; i++)
			audioManager.TrackMusic[i] = new AudioClip { name = "TrackMusic_" + i };
		new GameObject("MainGameManager").AddComponent<MainGameManager>().player = (GameObject)Resources.Load("Prefabs/Cars/Car_0");
	}

	static void Menu (string server)
	{
		GameObject camera = MainCamera();
		GameObject menu = new GameObject("Menu");
		mGUI gui = menu.AddComponent<mGUI>();
		// The scripts address label[0] to label[49] by number.
		gui.label = Many<Text>("label", 50);
		// This order is the index the scripts use: LoginRegister checks windows[10],
		// ProcessingWindow, and opens windows[11], LeaderboardWindow.
		string[] names = { "NameWindow", "MainWindow", "TrackWindow", "GarageWindow", "OptionsWindow", "BonusWindow", "QuitWindow",
			"MoneyBar", "MenuBar", "LoadingWindow", "ProcessingWindow", "LeaderboardWindow", "ShopWindow", "PurchaseInfoWindow" };
		gui.windows = names.Select(Window).ToArray();
		gui.backButton = Window("BackButton");
		gui.trackBuyButton = Window("TrackBuyButton");
		gui.trackGoButton = Window("TrackGoButton");
		gui.carPaintBuyButton = Window("PaintBuyButton");
		gui.carPaintUseButton = Window("PaintUseButton");
		gui.carDecalBuyButton = Window("DecalBuyButton");
		gui.carDecalUseButton = Window("DecalUseButton");
		gui.carBuyButton = Window("CarBuyButton");
		gui.carUseButton = Window("CarUseButton");
		gui.trackImage = new GameObject("TrackImage").AddComponent<Image>();
		gui.driverNameInput = new GameObject("DriverNameInput").AddComponent<InputField>();
		gui.leaderNames = Many<Text>("leaderNames", 15);
		gui.leaderScores = Many<Text>("leaderScores", 15);
		gui.leaderCars = Many<Text>("leaderCars", 15);
		gui.leaderOS = Many<Image>("leaderOS", 15);
		gui.myLeaderboardResults = Many<Text>("myLeaderboardResults", 4);
		gui.myLeaderboardOS = new GameObject("myLeaderboardOS").AddComponent<Image>();
		gui.settingsImages = Many<Image>("settingsImages", 3);
		MainMenu mainMenu = menu.AddComponent<MainMenu>();
		// camRot's first entry is the camera's own transform, followed by the garage and menu
		// views.
		mainMenu.camRot = new Transform[] { camera.transform, new GameObject("GarageView").transform, new GameObject("MenuView").transform };
		// LoginRegister sits on the same object as mGUI and MainMenu because its Start takes both
		// with GetComponent.
		menu.AddComponent<LoginRegister>().serverAddress = server;
		GarageManager garageManager = new GameObject("GarageManager").AddComponent<GarageManager>();
		garageManager.mainGUI = gui;
		garageManager.mMenu = mainMenu;
		mainMenu.garageManager = garageManager;
	}

	static void Track (int track)
	{
		CameraManager cameraManager = MainCamera().AddComponent<CameraManager>();
		TrackGUI gui = new GameObject("TrackGUI").AddComponent<TrackGUI>();
		gui.pauseWindow = Window("PauseWindow");
		gui.loadingWindow = Window("LoadingWindow");
		// The training track, 0, gets no result window, no active countdown and no finish line.
		if (track > 0)
			gui.resultWindow = Window("ResultWindow");
		gui.wrongWayWindow = Window("WrongWayWindow");
		gui.countdownWindow = Window("CountdownWindow");
		gui.countdownWindow.SetActive(track > 0);
		gui.label = Many<Text>("label", 21);
		gui.label[16].text = "3";
		ScoreInput scoreInput = new GameObject("ScoreInput").AddComponent<ScoreInput>();
		scoreInput.overallScoreObject = new GameObject("OverallScore").AddComponent<Text>().gameObject;
		scoreInput.curScoreObject = new GameObject("CurrentScore").AddComponent<Text>().gameObject;
		scoreInput.multiScoreObject = new GameObject("MultiplierScore").AddComponent<Text>().gameObject;
		GameObject manager = new GameObject("TrackManager");
		manager.tag = "TrackManager";
		TrackManager trackManager = manager.AddComponent<TrackManager>();
		CarSpawnManager carSpawnManager = new GameObject("CarSpawnManager").AddComponent<CarSpawnManager>();
		carSpawnManager.camera_Manager = cameraManager;
		cameraManager.tGUI = gui;
		cameraManager.tManager = trackManager;
		trackManager.tGUI = gui;
		trackManager.carSpawnManager = carSpawnManager;
		// the checkpoints face the way the car starts
		for (int i = 2; i >= 0; i--)
			trackManager.curCheckpoint = Trigger("Checkpoint_" + i, new Vector3(0, 0, 100 * i), Quaternion.Euler(0, track == 5 ? 180 : 0, 0)).AddComponent<Checkpoint>().gameObject;
		// The loop above runs from 2 down to 0, so curCheckpoint is left on Checkpoint_0 at z 0.
		// The checkpoints lie 100 apart, and on tracks 1 to 5 the finish line lies at z 300.
		if (track > 0)
			Trigger("FinishLine", new Vector3(0, 0, 300), Quaternion.identity).AddComponent<FinishLine>();
	}

	static GameObject MainCamera ()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject Window (string name)
	{
		GameObject window = new GameObject(name);
		// Windows start closed, so Changes first prints a window when it opens.
		window.SetActive(false);
		windows.Add(window);
		return window;
	}

	static T[] Many<T> (string name, int count) where T : Component, new()
	{
		// Each part is named with its index for Changes: Many<Text>("label", 3) gives label[0],
		// label[1] and label[2].
		return Enumerable.Range(0, count).Select(i => new GameObject(name + "[" + i + "]").AddComponent<T>()).ToArray();
	}

	static GameObject Trigger (string name, Vector3 position, Quaternion rotation)
	{
		GameObject trigger = new GameObject(name);
		trigger.transform.position = position;
		trigger.transform.rotation = rotation;
		// Cross checks this collider before sending OnTriggerEnter.
		trigger.AddComponent<BoxCollider>();
		return trigger;
	}

	// The prefabs, and blank art at the paths the scripts load: paints and decals as GarageManager's lists
	static void Assets ()
	{
		// Car 3 gets one paint, Car_3_Color_0, and one decal; cars 0 and 1 get nine paints and six
		// decals each.
		int[] paints = { 9, 9, 9, 1 }, decals = { 6, 6, 5, 1 };
		for (int car = 0; car < 4; car++)
		{
			GameObject prefab = new GameObject("Car_" + car);
			prefab.AddComponent<RCCCarControllerV2>();
			prefab.AddComponent<PlayerData>();
			// The playable car's body gets a collider, which Cross hands to triggers, and a
			// MeshRenderer, which PlayerData paints. The garage car's body gets no collider.
			CarBody(prefab).AddComponent<BoxCollider>();
			Resources.assets["Prefabs/Cars/Car_" + car] = prefab;
			GameObject garageCar = new GameObject("GarageCar_" + car);
			CarBody(garageCar);
			Resources.assets["Prefabs/Garage_Cars/GarageCar_" + car] = garageCar;
			for (int i = 0; i < paints[car]; i++)
				Art<Texture>("Car_Paints/Car_" + car + "_Color_" + i);
			for (int i = 0; i < decals[car]; i++)
				Art<Texture>("Car_Decals/Car_" + car + "_Decal_" + i);
			// OS_0 to OS_3 are the icons LoginRegister loads by a row's platform number.
			Art<Sprite>("Sprites/Icons/OS_" + car);
		}
		for (int track = 0; track < 6; track++)
			Art<Sprite>("Sprites/TrackSprites/Track_" + track);
		foreach (string icon in new[] { "Speaker", "Shadows", "Vibro" })
		{
			Art<Sprite>("Sprites/Icons/" + icon + "_ON");
			Art<Sprite>("Sprites/Icons/" + icon + "_OFF");
		}
	}

	static GameObject CarBody (GameObject car)
	{
		GameObject body = new GameObject("CarBody");
		// Cross finds the car's body by this tag.
		body.tag = "CarBody";
		body.AddComponent<MeshRenderer>();
		body.transform.parent = car.transform;
		return body;
	}

	static void Art<T> (string path) where T : Object, new()
	{
		// Each asset is named by its own path, so Changes and the tests see names such as
		// "Sprites/Icons/OS_0".
		Resources.assets[path] = new T { name = path };
	}
}

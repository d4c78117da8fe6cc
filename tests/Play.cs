using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the start's own scenes, as a player types the commands
public class Play
{
	// the server down: its port held by a socket that does not listen
	static Socket held = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
	/// <summary>
	/// Must come after held: static fields start in text order, and Down binds held.
	/// </summary>
	protected static string down = Down();

	static Play ()
	{
		Environment.SetEnvironmentVariable("CARMANIA_PREFS", Path.Combine(Path.GetTempPath(), "carmania-tests-" + Environment.ProcessId));
	}

	// The first start on a new machine, up to the main menu
	protected static void Fresh (string server = null)
	{
		// Each test starts from no saved state and an empty record of ad calls.
		PlayerPrefs.DeleteAll();
		AdsManager.banner = null;
		GoogleMobileAd.asked.Clear();
		// Without a server given, every online call goes to the down one and fails.
		Game.Start(server ?? down);
	}

	// A named driver in the main menu, the welcome bonus taken
	protected static void Named (string name = "Alex", string server = null)
	{
		Fresh(server);
		Do("type " + name, "Accept_Name", "Accept_Bonus");
	}

	protected static void Do (params string[] commands)
	{
		foreach (string command in commands)
			Game.Do(command);
	}

	// Track 1 from the main menu, past the countdown
	protected static void RaceTrack1 ()
	{
		// wait 4 passes the countdown.
		Do("Open_SelectMapWindow", "Track_Go", "wait 4");
	}

	protected static T Find<T> () where T : Component
	{
		return Object.FindObjectOfType<T>();
	}

	protected static mGUI Menu { get { return Find<mGUI>(); } }
	protected static TrackGUI Race { get { return Find<TrackGUI>(); } }

	protected static int Pref (string key)
	{
		return ObscuredPrefs.GetInt(key);
	}

	protected static string Texture (GameObject car, string name)
	{
		return car.GetComponentInChildren<MeshRenderer>().material.GetTexture(name).name;
	}

	// The leaderboard server stand-in on a free loopback port
	protected static string Server ()
	{
		int port = FreePort();
		// A background thread, so the server's endless loop never keeps the test process alive.
		new Thread(() => LeaderboardServer.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
		// Waits at most 200 × 10 ms = 2 s, then returns the address even if nothing listens yet.
		for (int i = 0; i < 200 && !Listening(port); i++)
			Thread.Sleep(10);
		return "http://127.0.0.1:" + port + "/";
	}

	static string Down ()
	{
		// Bound but never listening, so connections are refused at once; held for the process's
		// life, the port is not reused.
		held.Bind(new IPEndPoint(IPAddress.Loopback, 0));
		return "http://127.0.0.1:" + ((IPEndPoint)held.LocalEndPoint).Port + "/";
	}

	// read off the system, as a connection while HttpListener starts can crash it
	static bool Listening (int port)
	{
		return Array.Exists(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(), endPoint => endPoint.Port == port);
	}

	static int FreePort ()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// The port is free again after Stop, so another process could take it before the server
		// binds it.
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}

/*
 * Checks the online leaderboard against the address from Server(). It covers registration when the
 * driver is named, the upload of a new best after a race on track 1, and the leaderboard window's
 * top rows, the driver's own place and the connection error.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class LeaderboardTests : Play
{
	/// <summary>
	/// Leaves the prefs as a finished race on track 1 would, so the next menu start finds that
	/// score and car.
	/// </summary>
	static void LastScore (int score, int car)
	{
		ObscuredPrefs.SetInt("Track_1_Last_Score", score);
		ObscuredPrefs.SetInt("LastTrack", 1);
		ObscuredPrefs.SetInt("LastCar", car);
	}

	[Fact]
	public void NamingRegistersTheDriverOnline ()
	{
		Named("Alex", Server());
		Assert.Equal(1, ObscuredPrefs.GetInt("RegisteredDriver"));
	}

	[Fact]
	public void BackInTheMenuTheBestScoreKeepsTheLastAndANewBestIsUploaded ()
	{
		string server = Server();
		Named("Alex", server);
		RaceTrack1();
		Do("drift 4000", "cross FinishLine", "Game_Quit", "Open_SelectMapWindow");
		Assert.Equal("4000", Menu.label[3].text);
		Assert.Equal("4000", Menu.label[4].text);
		WWWForm form = new WWWForm();
		form.AddField("id", ObscuredPrefs.GetString("DNIWE"));
		form.AddField("track", 1);
		// The place answer for the first driver reads place 1, name, score 4000, car 0 and
		// platform 0, separated by tabs.
		Assert.Equal("1\tAlex\t4000\t0\t0", new WWW(server + "place", form).text);
	}

	[Fact]
	public void LeaderboardRegistersFirstThenShowsTheTopAndTheDriversPlaceOrAnError ()
	{
		string server = Server();
		Named("Alex", server);
		LastScore(4000, 2);
		Game.Start(server);
		Named("Boris");
		Do("Open_SelectMapWindow", "Open_Leaderboard");
		Assert.Equal("Something went wrong\nCheck your internet connection and try again", Menu.label[38].text);
		Game.Start(server);
		Do("Open_SelectMapWindow", "Open_Leaderboard");
		Assert.Equal(1, ObscuredPrefs.GetInt("RegisteredDriver"));
		Assert.True(Menu.windows[11].activeSelf);
		Assert.Equal(new[] { "Alex", "" }, Menu.leaderNames.Take(2).Select(t => t.text));
		Assert.Equal("Ranger", Menu.leaderCars[0].text);
		Assert.Equal("Sprites/Icons/OS_0", Menu.leaderOS[0].sprite.name);
		// The second driver has no score on track 1 yet, so ShowMyScore gets an empty answer.
		Assert.Equal("NO_DATA", Menu.myLeaderboardResults[0].text);
		LastScore(6000, 0);
		Game.Start(server);
		Do("Open_SelectMapWindow", "Open_Leaderboard");
		// After 6000 is saved and the menu restarted, the second driver's better score is uploaded
		// and now heads the board.
		Assert.Equal(new[] { "Boris", "Alex" }, Menu.leaderNames.Take(2).Select(t => t.text));
		Assert.Equal(new[] { "6000", "4000" }, Menu.leaderScores.Take(2).Select(t => t.text));
		Assert.Equal(new[] { "1", "Boris", "6000", "Interceptor" }, Menu.myLeaderboardResults.Select(t => t.text));
	}
}

/*
 * Plays races through the Play helpers and checks what the player sees and what is saved. Some
 * tests overwrite the saved car prefs and restart the game against the down server before racing.
 * They then step time with wait commands and read the race GUI labels and ObscuredPrefs.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	[Fact]
	public void RaceSpawnsTheLastUsedCarFollowedByTheCameraAfterTheCountdown ()
	{
		Named();
		ObscuredPrefs.SetInt("LastCarUsed", 2);
		ObscuredPrefs.SetInt("LastPaintUsed", 3);
		ObscuredPrefs.SetInt("LastDecalUsed", 1);
		Game.Start(down);
		Do("Settings_Camera_Distance_Minus", "Open_SelectMapWindow", "Track_Go");
		GameObject car = Find<RCCCarControllerV2>().gameObject;
		Assert.Equal("Car_2", car.name);
		Assert.Equal("Car_Paints/Car_2_Color_3", Texture(car, "_MainTex"));
		Assert.Equal("Car_Decals/Car_2_Decal_1", Texture(car, "_DecalTex"));
		// Label 16 counts down one step per second of waiting: 3, 2, 1, then GO!.
		Assert.Equal("3", Race.label[16].text);
		Do("wait 1");
		Assert.Equal("2", Race.label[16].text);
		Do("wait 1");
		Assert.Equal("1", Race.label[16].text);
		Do("wait 1");
		Assert.Equal("GO!", Race.label[16].text);
		// One more second closes the countdown window, and the drift then shows as a score of 1200
		// with multiplier x1.
		Do("wait 1", "drift 1200");
		Assert.False(Race.countdownWindow.activeSelf);
		Assert.Equal("1200", Race.curScore.text);
		Assert.Equal("x1", Race.multiScore.text);
		Assert.Equal(car.transform.position.y + 35, Camera.main.transform.position.y, 2);
	}

	[Fact]
	public void CheckpointsResetTheTimerAndShowWrongWayOrTooSlow ()
	{
		Named();
		RaceTrack1();
		TrackManager trackManager = Find<TrackManager>();
		Do("wait 3", "cross Checkpoint_1");
		Assert.Equal("Checkpoint_1", trackManager.curCheckpoint.name);
		// Right after the crossing, the timer reads between 13.5 and 15 seconds.
		Assert.InRange((float)trackManager.timeToCheckpoint, 13.5f, 15);
		GameObject car = Find<RCCCarControllerV2>().gameObject;
		// Turning the car round brings up the wrong way window within a tenth of a second.
		car.transform.rotation = Quaternion.Euler(0, 180, 0);
		Do("wait 0.1");
		Assert.True(Race.wrongWayWindow.activeSelf);
		Assert.Equal("Wrong\nWay\n!!!", Race.label[10].text);
		// The reset puts the car back at the checkpoint, at z 100, and hides the window.
		Do("ResetCarToCheckpoint");
		Assert.False(Race.wrongWayWindow.activeSelf);
		Assert.Equal(100, car.transform.position.z);
		// Fourteen more seconds without crossing a checkpoint let the timer run out.
		Do("wait 14");
		Assert.True(Race.wrongWayWindow.activeSelf);
		Assert.Equal("TOO\nSLOW\n!!!", Race.label[10].text);
	}

	[Fact]
	public void FinishRewardsMoneyByScoreAndCarAndTimeByTheTracksPlaces ()
	{
		Named();
		ObscuredPrefs.SetInt("LastCarUsed", 1);
		Game.Start(down);
		RaceTrack1();
		Do("drift 4000", "cross FinishLine");
		Assert.True(Race.resultWindow.activeSelf);
		Assert.Equal("4000", Race.label[8].text);
		Assert.Equal("40", Race.label[9].text);
		Assert.Equal("500", Race.label[13].text);
		Assert.Equal(5540, Pref("MoneyValue"));
		Assert.Equal(4000, Pref("Track_1_Last_Score"));
		Assert.Equal(new[] { 1, 1 }, new[] { Pref("LastTrack"), Pref("LastCar") });
		// Each restart waits out the countdown plus the given seconds, and slower finishes earn
		// less: 29 s gives 250, 33 s gives 125 and 40 s gives 25.
		foreach (var (seconds, reward) in new[] { ("29", "250"), ("33", "125"), ("40", "25") })
		{
			Do("Game_Restart", "wait 4", "wait " + seconds, "cross FinishLine");
			Assert.Equal(reward, Race.label[13].text);
		}
	}

	[Fact]
	public void PauseAndResumeThenRestartAndQuitToTheMenu ()
	{
		Named();
		RaceTrack1();
		Do("Game_Pause_Resume");
		Assert.True(Race.pauseWindow.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("Escape");
		Assert.False(Race.pauseWindow.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Do("Escape");
		// Kept to show that the restart builds a new race GUI rather than reusing the paused one.
		TrackGUI paused = Race;
		Do("Game_Restart");
		Assert.NotSame(paused, Race);
		// The restart reloads level 3 with the time scale back at 1, and quitting returns to level
		// 1 with menu window 1 open.
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Do("Game_Quit");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Menu.windows[1].activeSelf);
	}

	[Fact]
	public void MainGameManagerSpawnsItsPlayerWearingTheSavedPaintAndDecal ()
	{
		Fresh();
		ObscuredPrefs.SetInt("LastCarUsed", 1);
		ObscuredPrefs.SetInt("LastPaintUsed", 2);
		ObscuredPrefs.SetInt("LastDecalUsed", 3);
		Host.Start();
		Host.Frame();
		// The player spawns as Car_0, yet it wears car 1's saved paint 2 and decal 3.
		GameObject player = Host.objects.Find(o => o.name == "Car_0");
		Assert.Equal(-4.5f, player.transform.position.y);
		Assert.Equal("Car_Paints/Car_1_Color_2", Texture(player, "_MainTex"));
		Assert.Equal("Car_Decals/Car_1_Decal_3", Texture(player, "_DecalTex"));
	}
}

/*
 * Runs one race on a track. On scene load it maps the scene number to a track index, fills that
 * track's time limits and rewards, shows the limits and spawns the car. Checkpoint messages record
 * the latest checkpoint and reset a countdown, and the recorded checkpoint is where
 * ResetCarToCheckpoint puts the car back. At race end it opens the result window, slows time and
 * runs a coroutine that tallies score, money and the time bonus into ObscuredPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TrackManager : MonoBehaviour {

	public TrackGUI tGUI;
	public GameObject curCheckpoint;
	private ObscuredInt moneyReward, points;
	public int trackNum;
	public ObscuredFloat timeToCheckpoint;
	public CarSpawnManager carSpawnManager;

	/// <summary>
	/// Indexed by trackNum, each row holds three ascending time limits that the race time is
	/// compared against.
	/// </summary>
	private ObscuredInt [][] timePlaces;
	/// <summary>
	/// Four rewards per track, one per time band; the last one covers any time above the third
	/// limit.
	/// </summary>
	private ObscuredInt [][] timeReward;
	private ObscuredInt moneyForTimeReward;

	void Race_End(){
		tGUI.resultWindow.SetActive (true);
		tGUI.carControllerScript.EndPoints ();
		// The coroutine yields whole frames, so it still advances while the game runs at a tenth
		// of normal speed.
		Time.timeScale = 0.1f;
		StartCoroutine ("Race_Result");
	}
	void Race_Checkpoint(GameObject checkpoint){
		if (curCheckpoint != checkpoint) {
			// Only reached for a new checkpoint, so passing the same one again does not refill the
			// countdown.
			timeToCheckpoint = 15;
			curCheckpoint = checkpoint;
			AdsManager.HideBanner ();
		}
	}
	IEnumerator Race_Result(){
		// Tally Score
		yield return 0;
		points =  Mathf.FloorToInt(tGUI.carControllerScript.myOverallScore);
		tGUI.label[8].text = points.ToString();
		ObscuredPrefs.SetInt("Track_" + trackNum + "_Last_Score", points);

		// Tally Reward
		yield return 1;

		// For every thousand points, receive $5!
		for (int i = 0; i < points; i += 1000) {
			moneyReward = moneyReward + 5;
		}
		yield return 2;
		// Scaled by the stored car index plus one, so car 0 keeps the base and car 2 triples it.
		moneyReward = moneyReward * (ObscuredPrefs.GetInt("LastCarUsed") + 1);
		tGUI.label[9].text = moneyReward.ToString();


		// Time Placement Reward
		if (carSpawnManager.camera_Manager.myTime <= timePlaces[trackNum][0]) {
			moneyForTimeReward = timeReward[trackNum][0];
		} else if (carSpawnManager.camera_Manager.myTime > timePlaces[trackNum][0] && carSpawnManager.camera_Manager.myTime <= timePlaces[trackNum][1]) {
			moneyForTimeReward = timeReward[trackNum][1];
		} else if (carSpawnManager.camera_Manager.myTime > timePlaces[trackNum][1] && carSpawnManager.camera_Manager.myTime <= timePlaces[trackNum][2]) {
			moneyForTimeReward = timeReward[trackNum][2];
		} else if (carSpawnManager.camera_Manager.myTime > timePlaces[trackNum][2]) {
			moneyForTimeReward = timeReward[trackNum][3];
		} 
		tGUI.label[13].text = moneyForTimeReward.ToString();


		// Adds the saved balance, so the value stored below is the new total rather than this
		// race's earnings.
		moneyReward = moneyReward + (ObscuredPrefs.GetInt ("MoneyValue") + moneyForTimeReward);

		tGUI.label[15].text = Mathf.FloorToInt(carSpawnManager.camera_Manager.myTime).ToString();


		ObscuredPrefs.SetInt("MoneyValue", moneyReward);
		ObscuredPrefs.SetInt("LastTrack", trackNum);
		ObscuredPrefs.SetInt("LastCar", ObscuredPrefs.GetInt ("LastCarUsed"));
	
	}

	public void ResetCarToCheckpoint(){
		if (curCheckpoint != null) {
			tGUI.carControllerScript.ResetCarOnTheRoad (curCheckpoint);
		}
	}
	void OnLevelWasLoaded(int level){
		// Rebuilt on every load, with only the current track's row filled.
		timePlaces = new ObscuredInt[6][];
		timeReward = new ObscuredInt[6][];

		if (level == 2) {
			trackNum = 0;
		}
		if (level == 3) {
			trackNum = 1;
			timePlaces[trackNum] = new ObscuredInt[] {28,32,38};
			timeReward[trackNum] = new ObscuredInt[] {500,250,125,25};
			tGUI.label[18].text = "<" + timePlaces[trackNum][0].ToString();
			tGUI.label[19].text = "<" + timePlaces[trackNum][1].ToString();
			tGUI.label[20].text = "<" + timePlaces[trackNum][2].ToString();
		}
		if (level == 4) {
			trackNum = 2;
			timePlaces[trackNum] = new ObscuredInt[] {58,64,69};
			timeReward[trackNum] = new ObscuredInt[] {720,360,180,25};
			tGUI.label[18].text = "<" + timePlaces[trackNum][0].ToString();
			tGUI.label[19].text = "<" + timePlaces[trackNum][1].ToString();
			tGUI.label[20].text = "<" + timePlaces[trackNum][2].ToString();

		}
		if (level == 5) {
			trackNum = 3;
			timePlaces[trackNum] = new ObscuredInt[] {49,54,60};
			timeReward[trackNum] = new ObscuredInt[] {720,360,180,25};
			tGUI.label[18].text = "<" + timePlaces[trackNum][0].ToString();
			tGUI.label[19].text = "<" + timePlaces[trackNum][1].ToString();
			tGUI.label[20].text = "<" + timePlaces[trackNum][2].ToString();

		}
		if (level == 6) {
			trackNum = 4;
			timePlaces[trackNum] = new ObscuredInt[] {68,73,79};
			timeReward[trackNum] = new ObscuredInt[] {1000,500,250,25};
			tGUI.label[18].text = "<" + timePlaces[trackNum][0].ToString();
			tGUI.label[19].text = "<" + timePlaces[trackNum][1].ToString();
			tGUI.label[20].text = "<" + timePlaces[trackNum][2].ToString();
		}
		if (level == 7) {
			trackNum = 5;
			timePlaces[trackNum] = new ObscuredInt[] {67,72,77};
			timeReward[trackNum] = new ObscuredInt[] {1000,500,250,25};
			tGUI.label[18].text = "<" + timePlaces[trackNum][0].ToString();
			tGUI.label[19].text = "<" + timePlaces[trackNum][1].ToString();
			tGUI.label[20].text = "<" + timePlaces[trackNum][2].ToString();
		}
		// Runs after trackNum is set, because the spawn depends on the track index.
		carSpawnManager.SpawnCar (trackNum);
	}
		
}

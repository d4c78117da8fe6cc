/*
 * Drives the in-race interface. On start it takes score texts from a ScoreInput object, fills
 * labels from LangManager, and runs a countdown when a results window exists. Pausing toggles time
 * scale between 0 and 1. Quitting and restarting restore time scale, close open windows, show the
 * loading window and start an async scene load whose progress CameraManager displays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrackGUI : MonoBehaviour {
	public GameObject pauseWindow;
	public GameObject loadingWindow;
	public GameObject resultWindow;
	public GameObject wrongWayWindow;
	public GameObject countdownWindow;
	public Text[] label;
	public AsyncOperation asyncLoad;
	public Text overallScore;
	public Text curScore;
	public Text multiScore;
	public RCCCarControllerV2 carControllerScript;
	//Countdown
	private int countInt;

	void Start () {
		// A null asyncLoad lets CameraManager run the race logic; a non-null value marks a pending
		// load.
		asyncLoad = null;
		
		//Score Inputs
		ScoreInput scoreInput = FindObjectOfType<ScoreInput>();
		overallScore = scoreInput.overallScoreObject.GetComponentInChildren<Text>();
		curScore = scoreInput.curScoreObject.GetComponentInChildren<Text>();
		multiScore = scoreInput.multiScoreObject.GetComponentInChildren<Text>();
		
		label[2].text = LangManager.menuLabels[21];
		label[3].text = LangManager.menuLabels[22];
		label[4].text = LangManager.menuLabels[23];
		label[11].text = LangManager.menuLabels[29];
		
		//Sets text for results screen if it exists
		if (resultWindow != null) {
			label[5].text = LangManager.menuLabels[24]; 
			label[6].text = LangManager.menuLabels[25];
			label[7].text = LangManager.menuLabels[26];
			label[12].text = LangManager.menuLabels[32];
			label[14].text = LangManager.menuLabels[33];
			label[17].text = LangManager.menuLabels[39];
			
			//Coroutine for the start of the race
			countInt = 3;
			// Each pass waits one second and starts the next. From 3 the label reads 2, then 1,
			// then GO!, and the window closes one second later.
			StartCoroutine("Countdown", 1);
		}
	}
	
	public void Game_Pause_Resume () {
		if (!pauseWindow.activeSelf) {
			pauseWindow.SetActive(true);
			// Time scale 0 also stalls WaitForSeconds, so the countdown pauses with the game.
			Time.timeScale = 0;
		}
		else {
			pauseWindow.SetActive(false);
			Time.timeScale = 1;
		}
	}
	
	public void Game_Quit () {
		//Restore normal timescale
		Time.timeScale = 1;
		
		//Deactivate active windows
		if (resultWindow != null) {
			// Only a visible results window sets the UpdateScores flag in PlayerPrefs before
			// leaving.
			if (resultWindow.activeSelf) {
				//Flag the scores for an update
				PlayerPrefs.SetInt("UpdateScores", 1);
				resultWindow.SetActive(false);
			}
			// Clearing wrongWay along with the window undoes the state CameraManager sets for a
			// wrong-way or out-of-time car.
			if (wrongWayWindow.activeSelf) {
				carControllerScript.wrongWay = false;
				wrongWayWindow.SetActive(false);
			}
		}
		if (pauseWindow.activeSelf) {
			pauseWindow.SetActive(false);
		}
		
		//Switch to loading screen
		loadingWindow.SetActive(true);
		
		// Once asyncLoad is set, CameraManager stops the checkpoint logic and shows the load
		// progress in label 0.
		asyncLoad = Application.LoadLevelAsync("01_MainMenu");
		StartCoroutine("AsyncLoading", 0.0f);
	}
	
	public void Game_Restart () {
		//Restore normal timescale
		Time.timeScale = 1;
		
		//Deactivate active windows
		if (resultWindow != null) {
			if (resultWindow.activeSelf) {
				resultWindow.SetActive(false);
			}
			if (wrongWayWindow.activeSelf) {
				carControllerScript.wrongWay = false;
				wrongWayWindow.SetActive(false);
			}
		}
		if (pauseWindow.activeSelf) {
			pauseWindow.SetActive(false);
		}
		
		//Switch to loading screen
		loadingWindow.SetActive(true);
		
		// Reloads the current scene index, which starts the race over.
		asyncLoad = Application.LoadLevelAsync(Application.loadedLevel);
		StartCoroutine("AsyncLoading", 0.0f);		
	}
	
	//Loads the level asynchronously
	IEnumerator AsyncLoading () {
		// Yielding the operation suspends the coroutine until loading completes.
		while (!asyncLoad.isDone) {
			yield return asyncLoad;
		}
	}
	
	//The coroutine for the countdown
	IEnumerator Countdown (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		if (countInt > 1) {
			countInt -= 1;
			StartCoroutine("Countdown", 1);
			label[16].text = countInt.ToString();
		}
		else if (countInt == 1) {
			countInt -= 1;
			StartCoroutine("Countdown", 1);
			label[16].text = "GO!";
		}
		else if (countInt == 0) {
			countdownWindow.SetActive(false);
			// This branch starts no new Countdown, so the chain ends here.
			StopCoroutine("Countdown");
		}
	}
}

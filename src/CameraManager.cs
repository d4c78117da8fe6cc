using UnityEngine;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Security.Cryptography;

/// <summary>
/// Follows the player car, fills the HUD, runs the checkpoint timer and the wrong-way check, and
/// pauses on Escape.
/// </summary>
public class CameraManager : MonoBehaviour {
	
	private ObscuredFloat cDistance;
	
	private GameObject playerCar;
	
	public TrackGUI tGUI;
	public TrackManager tManager;
	
	public float myTime;
	
	// Use this for initialization
	void Start () {
		// set the time scale to 1
		Time.timeScale = 1;
		
		// check if the track manager variable has been set and if so set the timer for each track
		if (tManager != null) {
			// The player has ten seconds to reach a checkpoint. Update counts this down by scaled
			// time.
			tManager.timeToCheckpoint = 10;
		} 
		else {
			Debug.Log("assign track manager to the camera");
		}
		
		cDistance = ObscuredPrefs.GetFloat("CameraDistance");
	}
	
	// Update is called once per frame
	void Update () { 
		//camera follow the player car
		if (playerCar != null) {
			// The camera sits cDistance above the car and cDistance - 25 behind it, clamped to
			// 8..25. A distance of 40 gives 15 behind, and 20 gives 8.
			transform.position = Vector3.Lerp (transform.position, new Vector3(playerCar.transform.position.x, playerCar.transform.position.y + cDistance, playerCar.transform.position.z - Mathf.Clamp(cDistance - 25, 8, 25)),  4 * Time.deltaTime);
			
			//HUD Scores
			tGUI.overallScore.text = Mathf.FloorToInt(tGUI.carControllerScript.myOverallScore).ToString();
			tGUI.curScore.text = Mathf.FloorToInt(tGUI.carControllerScript.myCurScore).ToString();
			// The cast binds before the division, so a multiplier of 250 shows "x2".
			tGUI.multiScore.text = "x" + ((int)tGUI.carControllerScript.myMultiplierScore / 100).ToString();
			
			// The timer, the wrong-way check and the race time freeze on track 0, while loading
			// and during the countdown.
			if (tManager.trackNum != 0 && tGUI.asyncLoad == null && tGUI.countdownWindow.activeSelf == false) { //Only working for tracks for now
				// A dot product below -0.9 means the car is heading more than about 154 degrees
				// away from the checkpoint's facing.
				if ( Vector3.Dot(playerCar.transform.forward, tManager.curCheckpoint.transform.forward) < -0.9f || tManager.timeToCheckpoint <= 0 ) {
					tGUI.carControllerScript.wrongWay = true;
				}
				else {
					tGUI.carControllerScript.wrongWay = false;
				}
				
				// set the wrong way and timer window active or not
				if (tGUI.wrongWayWindow != null) {
					if (tGUI.carControllerScript.wrongWay) {			
						if (!tGUI.wrongWayWindow.activeSelf) {
							tGUI.wrongWayWindow.SetActive(true);
						}
						if ( tManager.timeToCheckpoint <= 0 ) { //out of time
							tGUI.label[10].text = LangManager.menuLabels[28];
						}
						else { //wrong way
							tGUI.label[10].text = LangManager.menuLabels[27];
						}						
					}
					else {
						if (tGUI.wrongWayWindow.activeSelf) {
							tGUI.wrongWayWindow.SetActive(false);
						}
					}
					
					//count down the checkpoint timer
					tManager.timeToCheckpoint -= 1 * Time.deltaTime;
					
					// take control away from player when out of time
					if (tManager.timeToCheckpoint <= 0) {
						// Repeated after the decrement so that running out this frame takes
						// control away now rather than next frame.
						tGUI.carControllerScript.wrongWay = true;
					}
				}
				//increment total race time
				myTime += Time.deltaTime;
			}
		}
		
		//Pausing
		if (tGUI != null) {
			// pause game when player presses the escape key
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// A timeScale of 0 stops deltaTime, and with it the checkpoint timer and the race
				// time.
				if (tGUI.pauseWindow.activeSelf) {
					tGUI.pauseWindow.SetActive(false);
					Time.timeScale = 1;
				}
				else{
					tGUI.pauseWindow.SetActive(true);
					Time.timeScale = 0;
				}
			}
			//Loading Progress and Level Prepare
			if (tGUI.asyncLoad != null) {
				tGUI.label[0].text = (MathFunc.Rounding(tGUI.asyncLoad.progress, 2)*100).ToString() + "%";
			}
		}
	}
	
	// set the player car
	void SetPlayer (GameObject carObject) {
		// Until this is set, Update skips following, the HUD and the checkpoint checks.
		playerCar = carObject;
	}
}

/*
 * Sends the driver's forms to the leaderboard server and shows the answers in the menu. Every
 * request starts from DriverForm, which carries the saved "DNIWE" id: Register adds the saved
 * name, AddScores posts a score, and GetScores and GetMyScore fetch the top rows and the driver's
 * place. Coroutines started by name wait for each WWW, then fill mGUI's leaderboard texts and
 * images or set MainMenu.onlineError. Start must run first, since it takes MainMenu and mGUI from
 * this same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoginRegister : MonoBehaviour {
	
	public string serverAddress;
	private MainMenu mMenu;
	private mGUI mainGUI;
	
	void Start () {
		mMenu = GetComponent<MainMenu>();
		mainGUI = GetComponent<mGUI>();
	}
	
	public void Register () {
		WWWForm form = DriverForm();
		form.AddField("name", ObscuredPrefs.GetString("DriverName"));
		StartCoroutine("Registering", new WWW(serverAddress + "register", form));
	}
	
	public void AddScores (int track, int score, int car, int platform) {
		WWWForm form = DriverForm();
		form.AddField("track", track);
		form.AddField("score", score);
		form.AddField("car", car);
		form.AddField("platform", platform);
		// No coroutine waits on this request, so neither its answer nor an error reaches the menu.
		new WWW(serverAddress + "addscore", form);
	}
	
	public void GetScores (int track) {
		WWWForm form = DriverForm();
		form.AddField("track", track);
		StartCoroutine("ShowScores", new WWW(serverAddress + "top", form));
	}
	
	public void GetMyScore (int track) {
		//Upload a better local score first
		mMenu.UpdateMyScores(track);
		WWWForm form = DriverForm();
		form.AddField("track", track);
		StartCoroutine("ShowMyScore", new WWW(serverAddress + "place", form));
	}
	
	WWWForm DriverForm () {
		WWWForm form = new WWWForm();
		form.AddField("id", ObscuredPrefs.GetString("DNIWE"));
		return form;
	}
	
	IEnumerator Registering (WWW www) {
		yield return www;
		if (www.error == null) {
			ObscuredPrefs.SetInt("RegisteredDriver", 1);
			mMenu.isRegistered = 1;
			//Go on to the scores when the leaderboard waits for them
			if (mainGUI.windows[10].activeSelf) {
				mMenu.Open_Leaderboard();
			}
		}
		else {
			mMenu.onlineError = true;
		}
	}
	
	//Each line of the answer: name, score, car and platform
	IEnumerator ShowScores (WWW www) {
		yield return www;
		if (www.error != null) {
			mMenu.onlineError = true;
			yield break;
		}
		// RemoveEmptyEntries drops the empty piece after the final line break, so an answer of one
		// row ending in "\n" gives one row.
		string[] rows = www.text.Split(new char[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		// Every slot is visited, so slots beyond the rows are emptied and leave nothing from an
		// earlier track; with one row and 15 slots, slots 1 to 14 are cleared. Rows beyond the
		// slots are ignored.
		for (int i = 0; i < mainGUI.leaderNames.Length; i++) {
			if (i < rows.Length) {
				ShowRow(rows[i].Split('\t'), mainGUI.leaderNames[i], mainGUI.leaderScores[i], mainGUI.leaderCars[i], mainGUI.leaderOS[i]);
			}
			else {
				mainGUI.leaderNames[i].text = string.Empty;
				mainGUI.leaderScores[i].text = string.Empty;
				mainGUI.leaderCars[i].text = string.Empty;
				mainGUI.leaderOS[i].sprite = null;
			}
		}
		mainGUI.windows[11].SetActive(true);
	}
	
	//The answer: place, then name, score, car and platform; empty when the driver has no score there
	IEnumerator ShowMyScore (WWW www) {
		yield return www;
		// On an error the driver's row is left as it was, and unlike ShowScores no onlineError is
		// set.
		if (www.error == null) {
			string[] row = www.text.Split('\t');
			// An empty answer splits into a single empty piece, which is fewer than five, so the
			// no-score branch runs.
			if (row.Length < 5) {
				mainGUI.myLeaderboardResults[0].text = LangManager.menuLabels[43];
				for (int i = 1; i < mainGUI.myLeaderboardResults.Length; i++) {
					mainGUI.myLeaderboardResults[i].text = string.Empty;
				}
				mainGUI.myLeaderboardOS.sprite = null;
			}
			else {
				mainGUI.myLeaderboardResults[0].text = row[0];
				// The four fields after the place are repacked so that ShowRow sees the same
				// layout as a top row.
				ShowRow(new string[] {row[1], row[2], row[3], row[4]}, mainGUI.myLeaderboardResults[1], mainGUI.myLeaderboardResults[2], mainGUI.myLeaderboardResults[3], mainGUI.myLeaderboardOS);
			}
		}
	}
	
	void ShowRow (string[] row, Text driverName, Text score, Text car, Image os) {
		driverName.text = row[0];
		score.text = row[1];
		// The car field indexes LangManager.carNames and the platform field picks the icon, so "0"
		// gives OS_0; a car field that is not a number, or is out of range, throws.
		car.text = LangManager.carNames[int.Parse(row[2])];
		os.sprite = Resources.Load<Sprite>("Sprites/Icons/OS_" + row[3]);
	}
}

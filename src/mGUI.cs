/*
 * Holds menu UI references and fills the menu labels with localized text from LangManager on
 * start.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class mGUI : MonoBehaviour {

	/// <summary>
	/// Must hold at least 48 entries, since index 47 is the highest written.
	/// </summary>
	public Text[] label;
	
	public GameObject[] windows;
	
	public GameObject backButton;
	
	public GameObject trackBuyButton;
	public GameObject trackGoButton;
	public Image trackImage;
	
	public GameObject carPaintBuyButton;
	public GameObject carPaintUseButton;
	public GameObject carDecalBuyButton;
	public GameObject carDecalUseButton;
	public GameObject carBuyButton;
	public GameObject carUseButton;
	
	public InputField driverNameInput;
	
	public Text[] leaderNames;
	public Text[] leaderScores;
	public Text[] leaderCars;
	public Image[] leaderOS;
	
	public Text[] myLeaderboardResults;
	public Image myLeaderboardOS;
	
	public Image[] settingsImages;

	public Text[] InAppPrices;

	void Start () {
		//Set text in UI
		for (int i=0; i<21; i++) {
			// Labels 12 to 32 take texts 0 to 20 in order, so for i = 5 label 17 gets
			// menuLabels[5].
			label[12+i].text = LangManager.menuLabels[i];
		}
		// Reuses menuLabels[19], which label 31 also shows.
		label[40].text = LangManager.menuLabels[19];
		
		label[41].text = LangManager.menuLabels[35];
		label[42].text = LangManager.menuLabels[36];
		label[43].text = LangManager.menuLabels[37];
		
		label[47].text = LangManager.menuLabels[42];
	}
}

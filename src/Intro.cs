using UnityEngine;
using System.Collections;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class Intro : MonoBehaviour
{
    ObscuredInt day;     //Today
    ObscuredInt lastDay; //Last day you logged in
	
    void Start()
    {
        //Load Main Menu
        StartCoroutine("LoadMainMenu", 3f);
		
		//To count your days logged
        day = DateTime.Now.Day;
        // A missing key reads as 0, which no Day value (1 to 31) matches, so a first launch resets
        // the bonus.
        lastDay = ObscuredPrefs.GetInt("LastDay");

        //If the last day you logged in is different that today
        //Means that it's a new day
        if (lastDay != day)
        {
            //Reset the daily bonus so it can be claimed again
            ObscuredPrefs.SetInt("DailyBonus", 0);
            //Update day log
            ObscuredPrefs.SetInt("LastDay", day);
        }
    }

    /// <summary>
    /// The load starts only after waitTime seconds.
    /// </summary>
    IEnumerator LoadMainMenu(float waitTime)
    {
        //Wait a little before loading
        yield return new WaitForSeconds(waitTime);
        //Load Main Menu
        Application.LoadLevelAsync("01_MainMenu");
    }
}

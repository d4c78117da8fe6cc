/*
 * Supplies the game's UI text in one of two languages. Other code reads it through four shared
 * static arrays that are indexed by position. Start keeps the object alive across scene loads and
 * allocates the arrays. It then picks English or Russian from the device's system language. One
 * second later the ChooseLanguage coroutine fills the arrays, so any entry read before then is
 * still null.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LangManager : MonoBehaviour {
	
	/// <summary>
	/// Only 0 (English, the default) and 1 (Russian) are ever assigned, so exactly one branch of
	/// ChooseLanguage runs.
	/// </summary>
	private int choosenLanguage = 0;
	
	/// <summary>
	/// Has 48 slots, but only indices 0 to 44 are filled, so 45 to 47 stay null.
	/// </summary>
	public static string[] menuLabels;
	/// <summary>
	/// Holds enabled/disabled pairs: the enabled text is at an even index and the disabled text at
	/// the next odd one. Only slots 0 to 5 are filled; 6 and 7 stay null.
	/// </summary>
	public static string[] settingsLabels;
	public static string[] carNames;
	/// <summary>
	/// Only indices 0 to 6 are filled; 7 to 15 stay null.
	/// </summary>
	public static string[] trackNames;
	
	void Start() {
		// Keeps this object alive when a new scene loads, so the static arrays go on being filled
		// and kept across scenes.
		DontDestroyOnLoad(this);
		// Each run of Start replaces all four arrays with new, empty ones. Their entries stay null
		// until the coroutine assigns them.
		menuLabels = new string[48];
		settingsLabels = new string[8];
		carNames = new string[16];
		trackNames = new string[16];
		
		// Russian, Ukrainian and Belarusian systems all get the Russian text; every other language
		// falls back to English.
		if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian) {
			choosenLanguage = 1; // rus, ukr, bel
		} else {
			choosenLanguage = 0; // eng, other
		}
		
		// The coroutine is started by its string name with a one-second argument. Renaming
		// ChooseLanguage without updating this string means it no longer runs as intended and the
		// labels stay null.
		StartCoroutine("ChooseLanguage", 1f);
	}
	
	IEnumerator ChooseLanguage(float waitTime) {
		// WaitForSeconds counts scaled time, so if Time.timeScale is 0 the labels are not filled
		// until it is raised again.
		yield return new WaitForSeconds(waitTime);
		
		// Both branches fill the same indices with matching meanings. A new label needs a slot in
		// both branches, and possibly a larger array.
		if(choosenLanguage == 0) { // ENGLISH LANGUAGE
			menuLabels[0] = "Please enter driver's name";
			menuLabels[1] = "Tap here to start entering text";
			menuLabels[2] = "Select\nTrack";
			menuLabels[3] = "Vehicle";
			menuLabels[4] = "Settings";
			menuLabels[5] = "Quit";
			
			menuLabels[6] = "RATE GAME";
			menuLabels[7] = "Leaderboard";
			menuLabels[8] = "GO!";
			menuLabels[9] = "Best score:";
			menuLabels[10] = "Last score:";
			
			menuLabels[11] = "Choose\nPaint";
			menuLabels[12] = "Choose\nDecal";
			menuLabels[13] = "Apply";
			// Indices 13 to 15 hold the same text but are separate slots, so each can be changed
			// on its own.
			menuLabels[14] = "Apply";
			menuLabels[15] = "Apply";
			
			menuLabels[16] = "Camera distance";
			menuLabels[17] = "Daily reward";
			menuLabels[18] = "Are you sure you want to quit?";
			
			menuLabels[19] = "Driver's name";
			menuLabels[20] = "Loading...";
			
			menuLabels[21] = "PAUSE";
			menuLabels[22] = "Continue";
			menuLabels[23] = "Quit";
			
			menuLabels[24] = "Result";
			menuLabels[25] = "Score:";
			menuLabels[26] = "Money:";
			menuLabels[27] = "Wrong\nWay\n!!!";
			menuLabels[28] = "TOO\nSLOW\n!!!";
			menuLabels[29] = "Restart";
			
			menuLabels[30] = "Processing";
			menuLabels[31] = "Something went wrong\nCheck your internet connection and try again";
			
			menuLabels[32] = "Time reward:";
			menuLabels[33] = "Your time is:";
			menuLabels[34] = "First game launch reward";
			
			menuLabels[35] = "Score";
			menuLabels[36] = "Vehicle";
			menuLabels[37] = "OS";
			
			menuLabels[38] = "TOP 15 DRIVERS OF TRACK #";
			menuLabels[39] = "Seconds";
			
			menuLabels[40] = "Purchase completed\nSUCCESSFULLY";
			menuLabels[41] = "Purchase completed\nUNSUCCESSFULLY";
			menuLabels[42] = "Make any purchase to disable Ads";
			
			menuLabels[43] = "NO_DATA";
			menuLabels[44] = " THIS WEEK";
			
			// For example, shadows use index 2 when on and 3 when off, which is index 2k or 2k+1
			// for setting k.
			settingsLabels[0] = "Sound is enabled";
			settingsLabels[1] = "Sound is disabled";
			
			settingsLabels[2] = "Shadows is enabled";
			settingsLabels[3] = "Shadows is disabled";
			
			settingsLabels[4] = "Vibration feedback is enabled";
			settingsLabels[5] = "Vibration feedback is disabled";
			
			// cars
			carNames[0] = "Interceptor";
			carNames[1] = "Сonveyor";
			carNames[2] = "Ranger";
			carNames[3] = "Cabby";
			
			// Slots 4 to 15 all hold the same placeholder text, so every car index up to 15
			// returns a string.
			carNames[4] = "UPDATE GAME";
			carNames[5] = "UPDATE GAME";
			carNames[6] = "UPDATE GAME";
			carNames[7] = "UPDATE GAME";
			carNames[8] = "UPDATE GAME";
			carNames[9] = "UPDATE GAME";
			carNames[10] = "UPDATE GAME";
			carNames[11] = "UPDATE GAME";
			carNames[12] = "UPDATE GAME";
			carNames[13] = "UPDATE GAME";
			carNames[14] = "UPDATE GAME";
			carNames[15] = "UPDATE GAME";
			
			// tracks
			trackNames[0] = "TRAINING TRACK";
			trackNames[1] = "TRACK #1";
			trackNames[2] = "TRACK #2";
			trackNames[3] = "TRACK #3";
			trackNames[4] = "TRACK #4";
			trackNames[5] = "TRACK #5";
			trackNames[6] = "TRACK #6";
		} else if(choosenLanguage == 1) { // RUSSIAN LANGUAGE
			menuLabels[0] = "Пожалуйста, введите имя водителя";
			menuLabels[1] = "Нажмите здесь, чтобы начать ввод имени";
			menuLabels[2] = "Выбрать\nТрассу";
			menuLabels[3] = "Машина";
			menuLabels[4] = "Настройки";
			menuLabels[5] = "Выход";
			
			menuLabels[6] = "Оставить\nОтзыв";
			menuLabels[7] = "Список\nЛучших";
			menuLabels[8] = "Поехали! ";
			menuLabels[9] = "Лучший:";
			menuLabels[10] = "Последний:";
			
			menuLabels[11] = "Выбрать\nКраску";
			menuLabels[12] = "Выбрать\nРисунок";
			menuLabels[13] = "Применить";
			menuLabels[14] = "Применить";
			menuLabels[15] = "Применить";
			
			menuLabels[16] = "Высота камеры";
			menuLabels[17] = "Ежедневное вознаграждение";
			menuLabels[18] = "Вы уверены, что хотите выйти?";
			
			menuLabels[19] = "Имя водителя";
			menuLabels[20] = "Загрузка...";
			
			menuLabels[21] = "ПАУЗА";
			menuLabels[22] = "Продолжить";
			menuLabels[23] = "Выход";
			
			menuLabels[24] = "Результат";
			menuLabels[25] = "Счет:";
			menuLabels[26] = "Деньги:";
			menuLabels[27] = "Неправильное\nНаправление\n!!!";
			menuLabels[28] = "СЛИШКОМ\nМЕДЛЕННО\n!!!";
			menuLabels[29] = "Переиграть";
			
			menuLabels[30] = "Обработка";
			menuLabels[31] = "Что-то пошло не так\nПроверьте свое интернет соединение и попробуйте снова";
			
			menuLabels[32] = "Награда за время:";
			menuLabels[33] = "Ваше время:";
			menuLabels[34] = "Вознаграждение за первый запуск игры";
			
			menuLabels[35] = "Счет";
			menuLabels[36] = "Машина";
			menuLabels[37] = "ОС";
			
			menuLabels[38] = "ЛУЧШИЕ 15 ВОДИТЕЛЕЙ ТРАССЫ # ";
			menuLabels[39] = "Секунд";
			
			menuLabels[40] = "Покупка завершена\nУСПЕШНО";
			menuLabels[41] = "Покупка завершена\nНЕУДАЧНО";
			menuLabels[42] = "Совершите любую покупку, чтобы отключить рекламу";
			
			menuLabels[43] = "НЕТ_ДАННЫХ";
			menuLabels[44] = " НА ЭТОЙ НЕДЕЛЕ";
			
			settingsLabels[0] = "Звук включен";
			settingsLabels[1] = "Звук отключен";
			
			settingsLabels[2] = "Тени включены";
			settingsLabels[3] = "Тени отключены";
			
			settingsLabels[4] = "Виброотдача включена";
			settingsLabels[5] = "Виброотдача отключена";
			
			// cars
			carNames[0] = "Перехватчик";
			carNames[1] = "Перевозчик";
			carNames[2] = "Рейнджер";
			carNames[3] = "Извозчик";
			
			carNames[4] = "ОБНОВИ ИГРУ";
			carNames[5] = "ОБНОВИ ИГРУ";
			carNames[6] = "ОБНОВИ ИГРУ";
			carNames[7] = "ОБНОВИ ИГРУ";
			carNames[8] = "ОБНОВИ ИГРУ";
			carNames[9] = "ОБНОВИ ИГРУ";
			carNames[10] = "ОБНОВИ ИГРУ";
			carNames[11] = "ОБНОВИ ИГРУ";
			carNames[12] = "ОБНОВИ ИГРУ";
			carNames[13] = "ОБНОВИ ИГРУ";
			carNames[14] = "ОБНОВИ ИГРУ";
			carNames[15] = "ОБНОВИ ИГРУ";
			
			// tracks
			trackNames[0] = "ТРЕНИРОВКА";
			trackNames[1] = "ТРАССА #1";
			trackNames[2] = "ТРАССА #2";
			trackNames[3] = "ТРАССА #3";
			trackNames[4] = "ТРАССА #4";
			trackNames[5] = "ТРАССА #5";
			trackNames[6] = "ТРАССА #6";
		}
	}
}

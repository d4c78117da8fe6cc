/*
 * Keeps one music player alive across scenes and picks a clip on each scene load.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public AudioClip[] TrackMusic;
	public AudioClip[] MainMenuMusic;


	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
	}
	
	void OnLevelWasLoaded (int level) {
		if (level==1) {
			GetComponent<AudioSource>().clip = MainMenuMusic[0];
			GetComponent<AudioSource>().Play();
		}
		else if (level>=2) {
			// Integer Random.Range excludes the maximum, so this picks index 0, 1 or 2 and
			// TrackMusic needs at least three clips.
			int trackMusicNum = Random.Range(0, 3);
			GetComponent<AudioSource>().clip = TrackMusic[trackMusicNum];
			GetComponent<AudioSource>().Play();
		}
	}
}

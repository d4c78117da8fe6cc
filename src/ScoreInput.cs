/*
 * Holds the three score objects whose child Text components TrackGUI reads.
 */
using UnityEngine;

public class ScoreInput : MonoBehaviour {
	public GameObject overallScoreObject;
	public GameObject curScoreObject;
	public GameObject multiScoreObject;
}

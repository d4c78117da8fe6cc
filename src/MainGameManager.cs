/*
 * On start, spawns the player prefab at (0, -4.5, 0) and asks the clone to run LoadPlayerData.
 */
using UnityEngine;

public class MainGameManager : MonoBehaviour {
	
	public GameObject player;
	
	void Start() {
		SetLevel();
	}
	
	private void SetLevel() {
		GameObject playerClone = Instantiate(player, new Vector3(0f, -4.5f, 0f), Quaternion.identity) as GameObject;
		playerClone.SendMessage("LoadPlayerData");
	}
}

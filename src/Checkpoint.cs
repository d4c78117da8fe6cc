/*
 * Reports car-body entries into this trigger to the TrackManager, passing this checkpoint's
 * GameObject.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	
	public TrackManager trackManager;
	
	void Start () {
		trackManager = GameObject.FindWithTag("TrackManager").GetComponent<TrackManager>();
	}
	
	void OnTriggerEnter (Collider playerCar){
		if (playerCar.tag == "CarBody"){
			// Unity logs an error if no receiver handles it.
			trackManager.SendMessage("Race_Checkpoint", this.gameObject, SendMessageOptions.RequireReceiver);
		}
	}
}

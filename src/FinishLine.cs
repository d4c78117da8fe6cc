/*
 * Ends the race through the TrackManager when a car body enters this trigger.
 */
using UnityEngine;

public class FinishLine : MonoBehaviour {
	
	public TrackManager trackManager;
	private BoxCollider myCollider;
	
	void Start () {
		trackManager = GameObject.FindWithTag("TrackManager").GetComponent<TrackManager>();
		myCollider = this.GetComponent<BoxCollider>();
	}
	
	void OnTriggerEnter (Collider playerCar){
		if (playerCar.tag == "CarBody"){
			// Disabling the collider stops later entries from sending Race_End again.
			myCollider.enabled = false;
			trackManager.SendMessage("Race_End");
		}
	}	
}

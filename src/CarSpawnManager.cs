/*
 * Spawns the player's last used car and paints it with the saved paint and decal textures. It then
 * hands the car to the camera manager and to the track GUI.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CarSpawnManager : MonoBehaviour {

	public CameraManager camera_Manager;
	private GameObject car;
	private GameObject carBody;
	
	private int carNum;
	private int carPaintNum;
	private int carDecalNum;
	
	public void SpawnCar (int tNum) {
		carNum = ObscuredPrefs.GetInt("LastCarUsed");
		carPaintNum = ObscuredPrefs.GetInt("LastPaintUsed");
		carDecalNum = ObscuredPrefs.GetInt("LastDecalUsed");
		
		// decide on the postions of the cars for each scene
		if (tNum < 5) {
			// Scenes below 5 place the car at the origin, 1 unit up; scene 5 turns it 180 degrees,
			// and other values create no car.
			car = Instantiate(Resources.Load("Prefabs/Cars/Car_" + (carNum)), new Vector3(0, 1, 0f), Quaternion.identity) as GameObject;
		}
		else if (tNum == 5) {
			car = Instantiate(Resources.Load("Prefabs/Cars/Car_" + (carNum)), new Vector3(0, 1, 0), Quaternion.Euler(0, 180, 0)) as GameObject;
		}
		// Finds a single object tagged CarBody, so only one such object should exist when this
		// runs.
		carBody = GameObject.FindWithTag("CarBody");
		// The path combines car and paint numbers: car 2 with paint 3 loads
		// Car_Paints/Car_2_Color_3.
		carBody.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_"+ carNum + "_Color_" + carPaintNum) as Texture);
		carBody.GetComponent<MeshRenderer>().material.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_"+ carNum + "_Decal_" + carDecalNum) as Texture);
		
		// SetPlayer is private in CameraManager, so it is reached by message; the camera then
		// follows this car.
		camera_Manager.SendMessage("SetPlayer", car);
		camera_Manager.tGUI.carControllerScript = car.GetComponent<RCCCarControllerV2>();
	}
}

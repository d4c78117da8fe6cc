using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerData : MonoBehaviour {
	
	//Puts the player's saved paint and decal on the car body
	void LoadPlayerData () {
		int carNum = ObscuredPrefs.GetInt("LastCarUsed");
		// The body must be the first MeshRenderer found here or below; .material gives this
		// renderer its own copy.
		Material carBody = GetComponentInChildren<MeshRenderer>().material;
		carBody.SetTexture("_MainTex", Resources.Load("Car_Paints/Car_" + carNum + "_Color_" + ObscuredPrefs.GetInt("LastPaintUsed")) as Texture);
		carBody.SetTexture("_DecalTex", Resources.Load("Car_Decals/Car_" + carNum + "_Decal_" + ObscuredPrefs.GetInt("LastDecalUsed")) as Texture);
	}
}

// Stand-in for Realistic Car Controller's car (RCCCarControllerV2): no physics; keeps the drift scores (the
// multiplier x100), banks the current drift and puts the car back on the road at a checkpoint.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public float myOverallScore, myCurScore, myMultiplierScore = 100;
	public bool wrongWay;

	public void EndPoints ()
	{
		myOverallScore += myCurScore * myMultiplierScore / 100;
		myCurScore = 0;
	}

	public void ResetCarOnTheRoad (GameObject checkpoint)
	{
		transform.position = checkpoint.transform.position;
		transform.rotation = checkpoint.transform.rotation;
	}
}

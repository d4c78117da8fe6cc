/*
 * Rounds a float to a given number of decimals.
 */
using UnityEngine;

public class MathFunc : MonoBehaviour {
	

	public static float Rounding(float value, int digits) {
		float mult = Mathf.Pow(10,digits);
		// For 0.456 and 2 digits: 45.6 rounds to 46, giving 0.46.
		return Mathf.Round(value*mult) / mult;
	}
}

/*
 * Small static helpers for screen shape, logging and distance checks.
 */
using UnityEngine;

public static class Utils {

	public static bool isIphoneX() {
		// Example: 1920 by 1080 gives about 1.78, which is not above 2, so the result is false.
		return (float)Screen.width / Screen.height > 2f;
	}

	public static void DebugLog(string _msg) {
		Debug.Log(_msg);
	}

	public static bool isCloseToPos(Vector2 _pos, Vector2 _target, float _dist) {
		// The distance is inclusive: exactly _dist away still counts as close.
		return (_pos - _target).magnitude <= _dist;
	}
}

using UnityEngine;

/// <summary>
/// Flies in to its landing point on every levelsToShow-th level.
/// </summary>
public class Seller : MonoBehaviour {

	public static Seller seller;

	public bool isFlying;
	public int levelsToShow = 5;
	public Transform landingPos;
	public float flyTime = 2f;

	void Awake() {
		seller = this;
	}

	public void checkLevelToShow() {
		if (LvLManager.currentLvL % levelsToShow == 0) {
			isFlying = true;
			iTween.MoveTo(gameObject, iTween.Hash("position", landingPos, "time", flyTime, "oncomplete", "landed"));
		}
	}

	void landed() {
		isFlying = false;
	}
}

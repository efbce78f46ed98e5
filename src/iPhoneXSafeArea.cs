using UnityEngine;

/// <summary>
/// The HUD anchors for screens wider than 2:1.
/// </summary>
public class iPhoneXSafeArea : MonoBehaviour {

	public static iPhoneXSafeArea Ins;

	public Transform towerPos;
	public Transform LifePos;
	public Transform scorePos;
	public Transform stagePos;
	public Transform ssBarPos;
	public Transform comboPos;
	public Transform ssTouchHerePos;

	void Awake() {
		Ins = this;
	}
}

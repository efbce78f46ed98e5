using UnityEngine;

/// <summary>
/// A magic door of the intro; its "MagicDoorClose" animation event calls doorClosed.
/// </summary>
public class MagicDoor : MonoBehaviour {

	void doorClosed() {
		IntroManager.Instance.hideHeroes();
	}
}

using UnityEngine;

public class Unlockables : MonoBehaviour {

	public static Unlockables Instance;

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// True when the unlock id, such as "ArcherSS2", is saved as 1.
	/// </summary>
	public bool checkLockStatus(string _id) {
		return DataManager.Instance.getData(_id) == 1;
	}
}

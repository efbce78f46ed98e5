using UnityEngine;

public class AchievementManager : MonoBehaviour {

	public static AchievementManager Instance;

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// Resets, at level start, the counts that achievements read.
	/// </summary>
	public void initAchievements() {
		SoulStrike.soulStrk.resetCount();
		SoulCatcherManager.Instance.resetCount();
	}
}

/*
 * Boss life: each checkBossHitType call subtracts the damage. At 0 or below it flags the boss as
 * defeated, levels up, shows the chest and deactivates the boss.
 */
using UnityEngine;

public class Boss : MonoBehaviour {

	public float life;

	public void checkBossHitType(float _damage) {
		life -= _damage;
		if (life <= 0) {
			LevelManager.Instance.isBossDefeated = true;
			LvLManager.Instance.levelUpAfterBoss();
			LevelManager.Instance.showDropChest();
			gameObject.SetActive(false);
		}
	}
}

using UnityEngine;

public class Enemy : MonoBehaviour {

	public float life;
	public int xp;

	/// <summary>
	/// Takes the hit off its life; at zero or below it drops a soul, rolls a gem, gives its XP and
	/// is hidden.
	/// </summary>
	public void checkEnemyHitType(float _hit) {
		life -= _hit;
		if (life <= 0) {
			SoulDropPool.soulDropPool.dropSoul(transform.position);
			SoulStrikeGems.Instance.checkGemDrop(transform.position);
			LvLManager.Instance.increaseXp(xp);
			gameObject.SetActive(false);
		}
	}
}

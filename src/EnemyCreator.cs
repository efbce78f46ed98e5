/*
 * Exposes a bossOnScene flag through the static enCrt, which Awake sets.
 */
using UnityEngine;

public class EnemyCreator : MonoBehaviour {

	public static EnemyCreator enCrt;
	public bool bossOnScene;

	void Awake() {
		enCrt = this;
	}
}

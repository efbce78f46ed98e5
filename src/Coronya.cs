/*
 * Plays the BossWarning state on its Animator. Instance is set in Awake.
 */
using UnityEngine;

public class Coronya : MonoBehaviour {

	public static Coronya Instance;

	void Awake() {
		Instance = this;
	}

	public void bossWarning() {
		GetComponent<Animator>().Play("BossWarning");
	}
}

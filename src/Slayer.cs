/*
 * Plays the SoulStrike state on its Animator. ssActive is a plain flag for other code.
 */
using UnityEngine;

public class Slayer : MonoBehaviour {

	public bool ssActive;

	public void PlaySoulStrikeAnim() {
		GetComponent<Animator>().Play("SoulStrike");
	}
}

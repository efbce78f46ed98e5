/*
 * Holds the current summon id, reached through wiz, which Awake sets.
 */
using UnityEngine;

public class Wizard : MonoBehaviour {

	public static Wizard wiz;
	public int currentSummonId;

	void Awake() {
		wiz = this;
	}
}

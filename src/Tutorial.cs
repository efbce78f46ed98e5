/*
 * Exposes the soul strike tutorial flag through tut, which Awake sets.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public static Tutorial tut;
	public bool isSSTutoActive;

	void Awake() {
		tut = this;
	}
}

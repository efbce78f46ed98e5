/*
 * Hides the spell on afterHit by deactivating its object.
 */
using UnityEngine;

public class Spell : MonoBehaviour {

	public void afterHit() {
		gameObject.SetActive(false);
	}
}

/*
 * Hides the arrow on afterHit by deactivating its object; it is not destroyed.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

	public void afterHit() {
		gameObject.SetActive(false);
	}
}

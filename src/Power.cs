/*
 * Destroys its own object when deleteAfterAnim is called.
 */
using UnityEngine;

public class Power : MonoBehaviour {

	public void deleteAfterAnim() {
		Destroy(gameObject);
	}
}

/*
 * Holds the soul strike damage, reached through the static Instance that Awake sets.
 */
using UnityEngine;

public class BossesManager : MonoBehaviour {

	public static BossesManager Instance;
	public float ssDamage;

	void Awake() {
		Instance = this;
	}
}

using UnityEngine;

/// <summary>
/// A cross of the slayer's soul strike ring.
/// </summary>
public class CrossSS : MonoBehaviour {

	public float speed;

	public void setupCross(Vector2 _toCentre) {
		GetComponent<Rigidbody2D>().velocity = _toCentre.normalized * speed;
	}
}

using UnityEngine;

/// <summary>
/// Shakes the camera about where it stood when the shake began, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour {

	public static CameraShake camShk;
	public float shakeTime = 0.3f;
	public float shakeAmount = 0.1f;

	float shakeLeft;
	Vector3 originalPos;

	void Awake() {
		camShk = this;
	}

	public void start2Shake() {
		if (shakeLeft <= 0) {
			originalPos = transform.position;
		}
		shakeLeft = shakeTime;
	}

	void Update() {
		if (shakeLeft <= 0) {
			return;
		}
		shakeLeft -= Time.deltaTime;
		transform.position = originalPos;
		if (shakeLeft > 0) {
			transform.position += new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
		}
	}
}

/*
 * Plays the FadeOut state on its Animator. screenFade is set in Awake.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour {

	public static ScreenFade screenFade;

	void Awake() {
		screenFade = this;
	}

	public void playFadeOut() {
		GetComponent<Animator>().Play("FadeOut");
	}
}

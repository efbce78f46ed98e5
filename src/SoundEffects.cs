/*
 * Owns one AudioSource for each sound and a switch for all effects. Each public method routes
 * through play, so turning effects off silences every sound without touching the sources.
 */
using UnityEngine;

/// <summary>
/// One AudioSource a sound; none plays while effects are off.
/// </summary>
public class SoundEffects : MonoBehaviour {

	public static SoundEffects Instance;

	public AudioSource arrowRain;
	public AudioSource towerDamage;
	public AudioSource ssGem;
	public AudioSource kinaSS;
	public AudioSource fanfare;
	public AudioSource soulA;
	public AudioSource soulB;
	public AudioSource soulC;

	/// <summary>
	/// Starts true, so sounds play until setSFXActive(false) is called.
	/// </summary>
	bool sfxActive = true;

	void Awake() {
		Instance = this;
	}

	public void setSFXActive(bool _active) {
		sfxActive = _active;
	}

	void play(AudioSource _sound) {
		if (sfxActive) {
			// A field left unassigned makes this throw when effects are on.
			_sound.Play();
		}
	}

	public void PlayArrowRain() {
		play(arrowRain);
	}

	public void PlayTowerDamage() {
		play(towerDamage);
	}

	public void PlaySsGem() {
		play(ssGem);
	}

	public void playKinaSSSound() {
		play(kinaSS);
	}

	public void playFanfareSound() {
		play(fanfare);
	}

	public void playSoulSoundA() {
		play(soulA);
	}

	public void playSoulSoundB() {
		play(soulB);
	}

	public void playSoulSoundC() {
		play(soulC);
	}
}

/*
 * Reads and writes int settings in PlayerPrefs through the static Instance. A key never written
 * reads as 0, so music, SFX and tutorial states are off until saved.
 */
using UnityEngine;

/// <summary>
/// Saved ints in PlayerPrefs.
/// </summary>
public class DataManager : MonoBehaviour {

	public static DataManager Instance;

	public const string Scanlines = "Scanlines";
	public const string PLAYER_FIRST_TIME = "PlayerFirstTime";
	const string MUSIC = "Music";
	const string SFX = "SFX";
	const string TUTORIAL = "Tutorial";
	const string TUTORIAL_SS = "TutorialSS";

	void Awake() {
		Instance = this;
	}

	public int getData(string _key) {
		return PlayerPrefs.GetInt(_key, 0);
	}

	public void setData(string _key, int _value) {
		PlayerPrefs.SetInt(_key, _value);
	}

	/// <summary>
	/// The first time, music and SFX are saved as on.
	/// </summary>
	public void initMusicData() {
		// Only MUSIC is checked. If MUSIC exists, a missing SFX key is left unset and reads as 0.
		if (!PlayerPrefs.HasKey(MUSIC)) {
			setData(MUSIC, 1);
			setData(SFX, 1);
		}
	}

	public int getMusicState() {
		return getData(MUSIC);
	}

	public int getSFXState() {
		return getData(SFX);
	}

	public int getTutorialState() {
		return getData(TUTORIAL);
	}

	public void setTutorialSSViewedOff() {
		// Stores 0 under TUTORIAL_SS.
		setData(TUTORIAL_SS, 0);
	}
}

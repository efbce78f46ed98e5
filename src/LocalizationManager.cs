using UnityEngine;

public class LocalizationManager : MonoBehaviour {

	public static LocalizationManager Instance;

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// The saved language code, English when none was saved.
	/// </summary>
	public string getCurrentLang() {
		return PlayerPrefs.GetString("Language", "en");
	}
}

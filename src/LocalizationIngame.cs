/*
 * Fetches in-game texts from SmartLocalization's LanguageManager. Start first switches it to
 * LocalizationManager's current language, so lookups made before Start use whatever language was
 * loaded.
 */
using UnityEngine;
using SmartLocalization;

public class LocalizationIngame : MonoBehaviour {

	public static LocalizationIngame Instance;

	void Awake() {
		Instance = this;
	}

	void Start() {
		LanguageManager.Instance.ChangeLanguage(LocalizationManager.Instance.getCurrentLang());
	}

	public string getLevelStr() {
		return LanguageManager.Instance.GetTextValue("Ingame.Level");
	}

	public string getEndText(string _key) {
		// The key is "Ingame.End." followed by _key, so "Foo" looks up "Ingame.End.Foo".
		return LanguageManager.Instance.GetTextValue("Ingame.End." + _key);
	}
}

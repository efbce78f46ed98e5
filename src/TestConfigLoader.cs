using UnityEngine;

/// <summary>
/// The test configuration set on its object in the scene.
/// </summary>
public class TestConfigLoader : MonoBehaviour {

	public static TestConfigLoader testConf;

	public bool testMode;
	public int characterSelected = WarcherGame.ARCHER;

	void Awake() {
		testConf = this;
	}

	public bool getTestMode() {
		return testMode;
	}

	public int getCharacterSelected() {
		return characterSelected;
	}
}

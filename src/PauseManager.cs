/*
 * Opens and closes the pause menu, settings and leave popup through their canvases, and tells
 * LevelManager which menu is current. Static flags record a pause caused by a level up and a level
 * retry.
 */
using UnityEngine;

/// <summary>
/// The pause menu, settings and leave popup, and the level end.
/// </summary>
public class PauseManager : MonoBehaviour {

	public static PauseManager pauseMngr;
	public static bool isGamePausedByLvlUp;
	public static bool isLevelRetry;

	public Canvas pauseMenu;
	public Canvas settings;
	public Canvas leavePopup;

	void Awake() {
		pauseMngr = this;
	}

	public void showPauseMnu() {
		pauseMenu.enabled = true;
		// Time scale 0 freezes scaled time, so the engine's delta time is 0 while the menu is
		// shown.
		Time.timeScale = 0;
		LevelManager.Instance.setCurrentMenu(LevelManager.PAUSE_MENU);
	}

	public void ClosePauseMenu() {
		pauseMenu.enabled = false;
		// Always sets the time scale back to 1, not to whatever it was before the pause.
		Time.timeScale = 1;
		LevelManager.Instance.setCurrentMenu(LevelManager.NO_MENU);
	}

	public void CloseSettings() {
		settings.enabled = false;
		// Closing settings or the leave popup returns to the pause menu state, not to NO_MENU.
		LevelManager.Instance.setCurrentMenu(LevelManager.PAUSE_MENU);
	}

	public void hideLeavePopup() {
		leavePopup.enabled = false;
		LevelManager.Instance.setCurrentMenu(LevelManager.PAUSE_MENU);
	}

	public void levelEnd() {
		LevelManager.Instance.ShowResultScreen();
	}
}

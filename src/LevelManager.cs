/*
 * Holds per-level state for a gameplay scene: flags that other scripts read and set, the open menu
 * for back-button handling, end-of-level and game-over canvases, boss status and a wave counter.
 * Start hides the result, game-over and boss-end canvases, caps the frame rate at 60, stores 1
 * under PLAYER_FIRST_TIME and, on iPhone X, moves HUD elements to safe-area anchors. Other scripts
 * reach it through the static Instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class LevelManager : MonoBehaviour {

	//		--------		Inspector Values		-----------

	public static LevelManager Instance;

	public Canvas resultScr;

	public Canvas gameOverText;
	public Canvas gameOverButtons;
	public Canvas bossEndTx;
	public Text bossEndLabel;

	//     ----------   Usefull Bools    ----------
	public bool isLevelEnd;
	public bool isDialogOn;
	public bool isSaghotDefeated;
	public bool isGameCompleted;
	bool isBossTime = false;
	public bool isBossDefeated;
	public bool isControlBlocked;
	public static int CurrentWave = 0;

	/// <summary>
	/// Starts at NO_MENU; menus must report changes through setCurrentMenu for onBackPressed to
	/// close the right one.
	/// </summary>
	int currentMenu;
	public const int NO_MENU        = 0;
	public const int PAUSE_MENU     = 1;
	public const int SETTINGS_MENU  = 2;
	public const int SHOP_MENU      = 3;
	public const int LEAVE_MENU     = 4;

	GameObject ingameShop;

	public PauseBtn btnPause;

	//Scanlines
	[Header("Scanlines")]
	public GameObject scanlines;

	//Lateral Limits
	[Header("Lateral Limits")]
	public GameObject leftLimit;
	public GameObject rightLimit;

	public float leftNormalPos;
	public float rightUltraWidePos;

	public float RightNormalPos;
	public float RightUltraWidePos;

	[Header("iPhone X elements to check")]
	public RectTransform towerLabel;
	public RectTransform lifeLabel;
	public RectTransform scoreLabel;
	public RectTransform stageLabel;
	public RectTransform ssBar;
	public RectTransform comboBar;
	public RectTransform ssTapHere;
	public RectTransform ssTapTutoHere;
	public RectTransform shootBttn;
	public RectTransform movementBttn;

    //---------  Lifecycle Methods  -------

    void Awake() {
		Instance = this;
	}
    
	void Start () {
		if (DataManager.Instance.getData (DataManager.Scanlines) == 1) {
			scanlines.SetActive (true);
		} else {
			scanlines.SetActive (false);
		}
		Application.targetFrameRate = 60;
		AchievementManager.Instance.initAchievements ();
		// Looked up once here; the SHOP_MENU branch of onBackPressed relies on an object tagged
		// IngameShop having existed at this point.
		ingameShop = GameObject.FindWithTag("IngameShop");
		DataManager.Instance.setTutorialSSViewedOff ();
		isLevelEnd=false;
		resultScr.enabled=false;
		gameOverText.enabled = false;
		gameOverButtons.enabled = false;
		bossEndTx.enabled = false;
		ScreenFade.screenFade.playFadeOut ();
		DataManager.Instance.setData (DataManager.PLAYER_FIRST_TIME, 1);



		if (Utils.isIphoneX ()) {
			towerLabel.position = iPhoneXSafeArea.Ins.towerPos.position;
			lifeLabel.position = iPhoneXSafeArea.Ins.LifePos.position;
			scoreLabel.position = iPhoneXSafeArea.Ins.scorePos.position;
			stageLabel.position = iPhoneXSafeArea.Ins.stagePos.position;
			ssBar.position = iPhoneXSafeArea.Ins.ssBarPos.position;
			comboBar.position = iPhoneXSafeArea.Ins.comboPos.position;
			ssTapHere.position = iPhoneXSafeArea.Ins.ssTouchHerePos.position;
			// Both tap hints are placed on the same safe-area anchor.
			ssTapTutoHere.position = iPhoneXSafeArea.Ins.ssTouchHerePos.position;
		}
	}

	void Update () {
	}

	//		----------			Custom Methods			-----------

	public void onBackPressed(){
		// With no menu open, back opens the pause menu; with a menu open, it closes that menu.
		// Values outside the five constants do nothing.
		switch (currentMenu) {
		case NO_MENU:
			PauseManager.pauseMngr.showPauseMnu ();
			break;

		case PAUSE_MENU:
			PauseManager.pauseMngr.ClosePauseMenu();
			break;

		case SETTINGS_MENU:
			PauseManager.pauseMngr.CloseSettings();
			break;
			
		case LEAVE_MENU:
			PauseManager.pauseMngr.hideLeavePopup();
			break;
			
		case SHOP_MENU:
			ingameShop.GetComponent<IngameShop>().CloseIngameShop();
			break;
		}
	}

	public void setCurrentMenu(int _menu){
		currentMenu = _menu;
	}

	public void ShowResultScreen(){
		resultScr.enabled=true;
	}

	public void showDropChest(){
		StartCoroutine ("showTowerProtText");
	}

	public IEnumerator showTowerProtText(){
		// Waits 1.7 seconds before showing the localized Protected text and playing the fanfare;
		// started by name from showDropChest.
		yield return new WaitForSeconds (1.7f);
		bossEndTx.enabled = true;
		bossEndLabel.text = LocalizationIngame.Instance.getEndText ("Protected");
		SoundEffects.Instance.playFanfareSound ();
	}

	public void targetsModeEnd(){
		SoundEffects.Instance.playFanfareSound ();
	}

	public void showTowerDefendedTx(){
		isLevelEnd=true;
		PauseManager.pauseMngr.levelEnd ();
	}

	public void hideTowerDefTx(){
		PopupMessage.popupMsg.hideTowerProtected ();

	}

	public void showMoreLvlComming(){
		bossEndTx.enabled = true;
		bossEndLabel.text = "More levels coming soon!!";
	}

	public void CloseResultScreen()
	{
        resultScr.enabled=false;
	}

	public bool BossTime(){
		return isBossTime;
	}

	public void setBossTime(bool _value){
		isBossTime = true;
		// Outside target mode, also tells the enemy creator that a boss is on scene.
		if (WarcherGame.currentMode != WarcherGame.TARGET_MODE) {
			EnemyCreator.enCrt.bossOnScene = true;
		}
	}

	/// <summary>
	/// Starts at 1 and grows by one per finished wave, so after two waves getCurrentWave returns 3;
	/// the static CurrentWave is separate from it.
	/// </summary>
	int WaveCount = 1;
	public void WaveEnded() {
		WaveCount++;
	}

	public int getCurrentWave() {
		return WaveCount;
	}
}

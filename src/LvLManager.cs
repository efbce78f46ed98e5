/*
 * Tracks the hero's experience and level and writes the level to a text label on the same object;
 * it does nothing in boss rush, balloons and target modes. increaseXp adds points, and crossing
 * the threshold raises the level and calls the hero and seller. In story mode, every tenth level
 * flags boss time, and Update later issues one boss warning.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LvLManager : MonoBehaviour {

	public static LvLManager Instance;

	Hero hero;
	Text text;
	public Slider LvlSlider;
	public static int currentXP;
	public static int currentLvL = 1;
	public int nextLvlExp = 100;
	public int lvlFactor = 7;

	bool shopChecked;
	bool isActive = true;
	public bool checkBossCall;

	void Awake ()
	{
		text = GetComponent<Text> ();
		Instance = this;
	}

	void Start(){
		
		if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE || WarcherGame.currentMode == WarcherGame.BALLOONS_MODE || WarcherGame.currentMode == WarcherGame.TARGET_MODE) {
			text.text = string.Empty;
			isActive = false;
		} else {
			isActive = true;
		}

		GameObject heroObj = GameObject.FindWithTag ("Hero");
		hero = heroObj.GetComponent<Hero> ();
	}

	void Update ()
	{
		if (!isActive) {
			return;
		}
		if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
			return;
		}

		if (WarcherGame.currentMode == WarcherGame.BALLOONS_MODE) {
			return;
		}

		if (WarcherGame.currentMode == WarcherGame.TARGET_MODE) {
			return;
		}

		// shopChecked keeps the warning to one per boss flag, and it waits until the seller is not
		// flying.
		if (checkBossCall && !shopChecked && !Seller.seller.isFlying) {
			Coronya.Instance.bossWarning ();
			shopChecked = true;

		}
	}

	public void increaseXp (int _amount)
	{
		if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
			return;
		}

		if (WarcherGame.currentMode == WarcherGame.BALLOONS_MODE) {
			return;
		}

		if (WarcherGame.currentMode == WarcherGame.TARGET_MODE) {
			return;
		}

		currentXP += _amount;
		if (currentXP >= nextLvlExp) { 
			// Extra XP is discarded: 95 plus 20 against 100 leaves 0, not 15.
			currentXP = 0;

			if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE) {
				// This uses the level before the increment: at level 4 the threshold goes from 100
				// to 112.
				nextLvlExp = nextLvlExp + (currentLvL * 3);
			}

			currentLvL++;
			hero.LvLUp ();

			Seller.seller.checkLevelToShow ();

			if (WarcherGame.currentMode == WarcherGame.STORY_MODE && currentLvL >= 10 && currentLvL % 10 == 0) {
				LevelManager.Instance.setBossTime (true);
				checkBossCall = true;
				shopChecked = false;
			}
		}

		// Single-digit levels are zero-padded, so level 7 shows "07".
		if (currentLvL < 10) {
			text.text = LocalizationIngame.Instance.getLevelStr() + " 0" + currentLvL + "\n";
		} else {
			text.text = LocalizationIngame.Instance.getLevelStr() + " " + currentLvL + "\n";
		}
	}

	IEnumerator LevelUpPauseTimer ()
	{
		yield return new WaitForSeconds (1f);
		UnPauseLevelUp ();
	}

	public void UnPauseLevelUp ()
	{
		Time.timeScale = 1;
		PauseManager.isGamePausedByLvlUp = false;
	}

	public int getNextLvlExp ()
	{
		return nextLvlExp;
	}

	public void levelUpAfterBoss ()
	{

		if (WarcherGame.currentMode == WarcherGame.BOSS_RUSH_MODE) {
			return;
		}

		if (WarcherGame.currentMode == WarcherGame.BALLOONS_MODE) {
			return;
		}

		if (WarcherGame.currentMode == WarcherGame.STORY_MODE) {
			// This only fills XP to the threshold. The level-up happens on the next increaseXp
			// call, even one with 0.
			int needXP = nextLvlExp - currentXP;
			currentXP += needXP;
		}
	}
}

/*
 * Fills the special-attack gauge and turns a full gauge into a charge. increaseBar adds points and
 * calls checkBarValue. At the maximum, checkBarValue empties and hides the slider, raises the
 * selected character's attack level by one up to its cap, sets SoulStrike.haveSoulStrike and shows
 * a popup. The caps come from unlock checks run once in Update after Unlockables is ready, and
 * resetBar shows the slider again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulStrikeBar : MonoBehaviour
{
	public static SoulStrikeBar instance;

	public Slider ssBar;
	public Canvas ssBarCanvas;
	public GameObject ssBarBackground;
	public GameObject projectilePool;
	public GameObject summonAttackPool;
	public Image gemsDropPos;
	public Vector2 pos;

	/// <summary>
	/// Guards the one-time unlock check; Update keeps polling until Unlockables.Instance exists.
	/// </summary>
	bool ssLevelChecked = false;

	void Awake() {
		instance = this;
	}

	void Update()
	{
		if (!ssLevelChecked && Unlockables.Instance)
		{
			checkSSLevelStatus();
			ssLevelChecked = true;
		}
	}

	public void checkSSLevelStatus()
	{
		if (WarcherGame.characterSelected == WarcherGame.ARCHER)
		{
			if (Unlockables.Instance.checkLockStatus("ArcherSS2"))
			{
				// The checks run in order, so with both upgrades unlocked the cap ends at 3; caps
				// are only raised here, never lowered.
				WarcherGame.ARCHER_SS_MAX_LEVEL = 2;
			}
			if (Unlockables.Instance.checkLockStatus("ArcherSS3"))
			{
				WarcherGame.ARCHER_SS_MAX_LEVEL = 3;
			}
		}
		else if (WarcherGame.characterSelected == WarcherGame.WIZARD)
		{
			if (Unlockables.Instance.checkLockStatus("WizardSS2"))
			{
				WarcherGame.WIZARD_SS_MAX_LEVEL = 2;
			}
			if (Unlockables.Instance.checkLockStatus("WizardSS3"))
			{
				WarcherGame.WIZARD_SS_MAX_LEVEL = 3;
			}
		}
		else if (WarcherGame.characterSelected == WarcherGame.KNIGHT)
		{
			if (Unlockables.Instance.checkLockStatus("KnightSS2"))
			{
				WarcherGame.KNIGHT_SS_MAX_LEVEL = 2;
			}
			if (Unlockables.Instance.checkLockStatus("KnightSS3"))
			{
				WarcherGame.KNIGHT_SS_MAX_LEVEL = 3;
			}
		}
		else if (WarcherGame.characterSelected == WarcherGame.SLAYER)
		{
			if (Unlockables.Instance.checkLockStatus("SlayerSS2"))
			{
				WarcherGame.SLAYER_SS_MAX_LEVEL = 2;
			}
			if (Unlockables.Instance.checkLockStatus("SlayerSS3"))
			{
				WarcherGame.SLAYER_SS_MAX_LEVEL = 3;
			}
		}
	}

	public void increaseBar(int _val) {
		// Slider clamps its value to maxValue, so points beyond a full gauge are dropped.
		ssBar.value+=_val;
		checkBarValue();
		ssBarBackground.GetComponent<Animator>().Play("SSBarBlink");
	}

	public void checkBarValue() {
		// While a charge is held, a full gauge stays full and nothing happens until the charge is
		// spent.
		if(ssBar.value >= ssBar.maxValue && !SoulStrike.haveSoulStrike) {
			ssBar.value=0;
			ssBar.gameObject.SetActive(false);
			checkSSLevel();
			SoulStrike.haveSoulStrike=true;
			PopupMessage.popupMsg.showPopup(PopupMessage.SOUL_STRIKE_POPUP);
		}
	}

	public void resetBar() {
		ssBar.gameObject.SetActive(true);
		ssBar.value=0;
	}

	public void checkSSLevel() {
		if(WarcherGame.characterSelected == WarcherGame.ARCHER) {
			// The level climbs one step per filled gauge: with a cap of 3, fills move level 1 to
			// 2, then to 3, and it then stays at 3.
			if(WarcherGame.ARCHER_SS_LEVEL < WarcherGame.ARCHER_SS_MAX_LEVEL) {
				WarcherGame.ARCHER_SS_LEVEL ++;		
			}
			Instantiate(projectilePool,transform.position,transform.rotation);

		}
		else if(WarcherGame.characterSelected == WarcherGame.WIZARD) {

			if(WarcherGame.WIZARD_SS_LEVEL < WarcherGame.WIZARD_SS_MAX_LEVEL) {
				WarcherGame.WIZARD_SS_LEVEL ++;	
			}
			// The wizard's summon id tracks the level so SoulStrike picks the matching summon.
			Wizard.wiz.currentSummonId=WarcherGame.WIZARD_SS_LEVEL;
			Instantiate(summonAttackPool,transform.position,transform.rotation);
		}
		else if(WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			if(WarcherGame.KNIGHT_SS_LEVEL < WarcherGame.KNIGHT_SS_MAX_LEVEL) {
				WarcherGame.KNIGHT_SS_LEVEL ++;		
			}
		}
		else if(WarcherGame.characterSelected == WarcherGame.SLAYER) {
			if(WarcherGame.SLAYER_SS_LEVEL < WarcherGame.SLAYER_SS_MAX_LEVEL) {
				WarcherGame.SLAYER_SS_LEVEL ++;	
			}
		}
	}
}

/*
 * Runs the hero's special attack once the gauge has produced a charge. While the static
 * haveSoulStrike flag is set, Update keeps the ready canvas visible and plays a ready animation
 * chosen by character and upgrade level. ActivateCurrentSoulStrk spends the charge and marks the
 * hero busy and immune. checkHeroSoulStrike then spawns the matching effect prefab or, for the
 * slayer, starts a move sequence. setStopSS ends the attack, returns control and schedules
 * setImmuneAfterSS to drop immunity after a per-character delay, and under tutorial conditions a
 * hint overlay is shown once for six seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SoulStrike : MonoBehaviour {

	/// <summary>
	/// Set in Awake; if several instances exist, the last one to wake is the one stored.
	/// </summary>
	public static SoulStrike soulStrk=null;


	Hero hero;
	/// <summary>
	/// Seconds of immunity kept after setStopSS, chosen by character; the slayer reuses
	/// kinaImmTimeAfter.
	/// </summary>
	[Header("Heroes Immune Time After SS")]
	public float archerImmTimeAfter;
	public float mageImmTimeAfter;
	public float kinaImmTimeAfter;

	public static bool ActivateArrowsRain;

	/// <summary>
	/// Shared charge flag: SoulStrikeBar sets it when the gauge fills, and ActivateCurrentSoulStrk
	/// clears it once the attack starts.
	/// </summary>
	public static bool haveSoulStrike;
	public bool isActive;
	/// <summary>
	/// Holds the last spawned effect instance; the slayer path does not assign it.
	/// </summary>
	public Transform currentSSPref;
	public Canvas soulStrikeReadyC;
	public Image soulSReadyImg;
	public Transform arrowRain;
	public Transform summonJaghon;
	public Transform summonGharia;
	public Transform summonDeath;

	public Transform scimitarSummon;
	public Transform axeSummon;
	public Transform katanaSummon;


	/// <summary>
	/// SSused belongs to this instance and ssUsedTotal is static; both rise together on each
	/// activation and resetCount clears both.
	/// </summary>
	int SSused;
	public static int ssUsedTotal;



	[Header("SS Tuto")]
	public RectTransform tapHerePos;
	public RectTransform ovalPos;
	public GameObject tutoHollow,tutoCanvas;
	public static bool ssTutoUsed;

	[Header("Slayer SS")]
	public Transform slayerSSpos;
	/// <summary>
	/// Hero position captured before the slayer is moved off-screen, and written back by setStopSS.
	/// </summary>
	public Vector3 slayerSSSavedPos;

	void Awake() {
		soulStrk = this;
	}
	// Use this for initialization
	void Start () {
		GameObject heroO = GameObject.FindWithTag("Hero");
		hero = heroO.GetComponent<Hero>();

		// Places the tutorial oval over the tap-here marker once at start.
		ovalPos.position = tapHerePos.position;
	}
	
	// Update is called once per frame
	public void Update () {
		// Runs every frame, so the ready canvas follows haveSoulStrike without any other caller
		// toggling it.
		if(haveSoulStrike) {
			soulStrikeReadyC.enabled=true;

			// The hint appears only outside retries, at tutorial state 1, on the first level, and
			// until ssTutoUsed is set.
			if (!PauseManager.isLevelRetry && DataManager.Instance.getTutorialState() == 1 && WarcherGame.currentLevel == WarcherGame.LEVEL_1 && !ssTutoUsed)
			{
				StartCoroutine(showSsOpaqueTuto());
			}

			// Archer, knight and slayer pick the ready animation from their level; a level outside
			// 1 to 3 starts no new animation.
			if(WarcherGame.characterSelected == WarcherGame.ARCHER) {
				if(WarcherGame.ARCHER_SS_LEVEL == 1) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReady");
				}
				if(WarcherGame.ARCHER_SS_LEVEL == 2) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyLance");
				}
				if(WarcherGame.ARCHER_SS_LEVEL == 3) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyFork");
				}
			}
			else if(WarcherGame.characterSelected == WarcherGame.WIZARD) {
				// The wizard reads currentSummonId, which SoulStrikeBar.checkSSLevel copies from
				// WIZARD_SS_LEVEL.
				if(Wizard.wiz.currentSummonId == 1) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyMage");
				}
				else if(Wizard.wiz.currentSummonId == 2) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyMageGharia");
				}
				else if(Wizard.wiz.currentSummonId == 3) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyMageDeath");
				}
			}
			else if(WarcherGame.characterSelected == WarcherGame.KNIGHT) {
				if(WarcherGame.KNIGHT_SS_LEVEL == 1) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyKnight1");
				}
				else if(WarcherGame.KNIGHT_SS_LEVEL == 2) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyKnight2");
				}
				else if(WarcherGame.KNIGHT_SS_LEVEL == 3) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadyKnight3");
				}
			}
			else if(WarcherGame.characterSelected == WarcherGame.SLAYER) {
				if(WarcherGame.SLAYER_SS_LEVEL == 1) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadySlayer1");
				}
				else if(WarcherGame.SLAYER_SS_LEVEL == 2) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadySlayer2");
				}
				else if(WarcherGame.SLAYER_SS_LEVEL == 3) {
					soulSReadyImg.GetComponent<Animator>().Play("SoulStrikeReadySlayer3");
				}
			}
		}
		else {
			soulStrikeReadyC.enabled=false;
		}
	}


	public IEnumerator showSsOpaqueTuto()
	{
		// After the one-second wait the charge may already be spent, so the flag is checked again
		// before anything is shown.
		yield return new WaitForSeconds(1f);
		if(!haveSoulStrike)
			yield break;
		// Arcade and balloons modes never show the overlay and leave ssTutoUsed unset.
		if (WarcherGame.currentMode == WarcherGame.ARCADE_MODE || WarcherGame.currentMode == WarcherGame.BALLOONS_MODE)
			yield break;
		// Marked used before showing, so later calls from Update stop at the ssTutoUsed check.
		ssTutoUsed = true;
		tutoCanvas.SetActive(true);
		StartCoroutine(hideSsOpaqueTuto());
	}

	public IEnumerator hideSsOpaqueTuto()
	{
		// The overlay stays for six seconds unless ActivateCurrentSoulStrk hides it first.
		yield return new WaitForSeconds(6f);
		tutoCanvas.SetActive(false);
	}


	public void resetCount() {
		SSused=0;
		ssUsedTotal=0;
	}

	public void ActivateCurrentSoulStrk() {
		// Any activation attempt hides the overlay, even when no charge is held.
		if(tutoCanvas.activeInHierarchy)
			tutoCanvas.SetActive(false);
		if(haveSoulStrike) {
			// These early returns keep haveSoulStrike true, so the charge is not lost and can be
			// used once controls are free or the tutorial ends.
			if (LevelManager.Instance.isControlBlocked)
			{
				return;
			}
			if (Tutorial.tut.isSSTutoActive)
			{
				return;
			}
			SSused++;
			ssUsedTotal++;
			// The hero flags go on before the effect spawns; setStopSS clears isDoingSS and
			// setImmuneAfterSS clears the immunity.
			hero.isDoingSS=true;
			hero.isImmuneAfterSS=true;

			hero.setIdle();	
			hero.activateSoulStrike();
			Utils.DebugLog("SOUL STRIKE!!!");

			checkHeroSoulStrike();
			// Cleared last, after the effect has started, so Update hides the ready canvas on the
			// next frame.
			haveSoulStrike=false;
		}
	}

	public void checkHeroSoulStrike() {
		// The archer always spawns arrow rain; wizard and knight choose by summon id or level, and
		// values outside 1 to 3 spawn nothing and leave isActive unchanged.
		if(WarcherGame.characterSelected == WarcherGame.ARCHER) {
			currentSSPref=Instantiate(arrowRain);
			isActive=true;
			SoundEffects.Instance.PlayArrowRain();
		}
		else if(WarcherGame.characterSelected == WarcherGame.WIZARD) {
			if(Wizard.wiz.currentSummonId == 1) {
				currentSSPref=Instantiate(summonJaghon);
				isActive=true;
			}
			if(Wizard.wiz.currentSummonId == 2) {
				currentSSPref=Instantiate(summonGharia);
				isActive=true;
			}
			if(Wizard.wiz.currentSummonId == 3) {
				currentSSPref=Instantiate(summonDeath);
				isActive=true;
			}
		}
		else if(WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			if(WarcherGame.KNIGHT_SS_LEVEL == 1) {
				currentSSPref=Instantiate(scimitarSummon);
				isActive=true;
				SoundEffects.Instance.playKinaSSSound();
			}
			else if(WarcherGame.KNIGHT_SS_LEVEL == 2) {
				currentSSPref=Instantiate(axeSummon);
				isActive=true;
				SoundEffects.Instance.playKinaSSSound();
			}
			else if(WarcherGame.KNIGHT_SS_LEVEL == 3) {
				currentSSPref=Instantiate(katanaSummon);
				isActive=true;
				SoundEffects.Instance.playKinaSSSound();
			}
		}
		// The slayer has no prefab here; its effect starts only after the move in ActivateSlayerSS
		// finishes.
		if(WarcherGame.characterSelected == WarcherGame.SLAYER) {
			ActivateSlayerSS();
		}
	}

	public void ActivateSlayerSS() {
		hero.GetComponent<Slayer>().ssActive=true;
		// The real hero is parked at (-1000,-1000) while ssTempHero takes its place and moves
		// linearly to slayerSSpos over 0.4 seconds; setStopSS restores the saved position.
		slayerSSSavedPos=hero.transform.position;
		hero.ssTempHero.transform.position=hero.transform.position;
		hero.ssTempHero.SetActive(true);
		hero.transform.position=new Vector2(-1000,-1000);
		// iTween calls OnCompleteSlayerSS on this object by name when the move ends, so renaming
		// that method breaks the chain.
		iTween.MoveTo(hero.ssTempHero,iTween.Hash("position",slayerSSpos.position,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OnCompleteSlayerSS","time",0.4f));

	}

	public void OnCompleteSlayerSS() {
		CheckSlayerSS();
	}

	


	/// <summary>
	/// Starts the slayer attack at its current level; like the knight, it plays the knight sound.
	/// </summary>
	public void CheckSlayerSS() {
		if(WarcherGame.SLAYER_SS_LEVEL == 1) {
			SlayerSS.Ins.ActivateSS(SlayerSS.LEVEL_1);
			isActive=true;
			SoundEffects.Instance.playKinaSSSound();
		}
		else if(WarcherGame.SLAYER_SS_LEVEL == 2) {
			SlayerSS.Ins.ActivateSS(SlayerSS.LEVEL_2);
			isActive=true;
			SoundEffects.Instance.playKinaSSSound();
		}
		else if(WarcherGame.SLAYER_SS_LEVEL == 3) {
			SlayerSS.Ins.ActivateSS(SlayerSS.LEVEL_3);
			isActive=true;
			SoundEffects.Instance.playKinaSSSound();
		}
	}

	public int getSSused() {
		return SSused;
	}

	public void setStopSS() {
		isActive=false;
		hero.isDoingSS=false;
		
		hero.setIdle();
		hero.activateImmuneBlink(true);
		LevelManager.Instance.isControlBlocked=false;
		// The one-second default applies if no character branch matches.
		float immuneTime=1f;
		if (WarcherGame.characterSelected == WarcherGame.ARCHER)
			immuneTime = archerImmTimeAfter;
		else if(WarcherGame.characterSelected == WarcherGame.WIZARD)
			immuneTime = mageImmTimeAfter;
		else if (WarcherGame.characterSelected == WarcherGame.KNIGHT)
			immuneTime = kinaImmTimeAfter;
		else if (WarcherGame.characterSelected == WarcherGame.SLAYER)
		{
			// For the slayer this undoes ActivateSlayerSS: velocity is zeroed, the hero returns to
			// slayerSSSavedPos and the temporary copy is hidden.
			hero.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			hero.transform.position = slayerSSSavedPos;
			hero.ssTempHero.SetActive(false);
			immuneTime = kinaImmTimeAfter;
		}
		
		// Called by name; for example, archerImmTimeAfter set to 2 keeps the archer immune and
		// blinking for two seconds after the attack ends.
		Invoke("setImmuneAfterSS",immuneTime);
	}
	

	public void setImmuneAfterSS() {
		hero.isImmuneAfterSS=false;
		hero.activateImmuneBlink(false);
	}

	public void activateSSImageReady() {
	}

}

using UnityEngine;

/// <summary>
/// The hero's part in the soul strike: the button's press, the blocked controls, the idle pose,
/// the blinking while immune and the level-up flash.
/// </summary>
public class Hero : MonoBehaviour {

	public bool isDoingSS;
	public bool isImmuneAfterSS;
	public GameObject ssTempHero;
	public float blinkRate = 0.1f;

	public void callSoulStrike() {
		SoulStrike.soulStrk.ActivateCurrentSoulStrk();
	}

	public void activateSoulStrike() {
		// SoulStrike.setStopSS unblocks them.
		LevelManager.Instance.isControlBlocked = true;
	}

	public void deactivateSoulStrike() {
		SoulStrikeBar.instance.resetBar();
	}

	public void setIdle() {
		GetComponent<Animator>().Play("Idle");
	}

	public void activateImmuneBlink(bool _active) {
		CancelInvoke("immuneBlink");
		GetComponent<SpriteRenderer>().enabled = true;
		if (_active) {
			InvokeRepeating("immuneBlink", blinkRate, blinkRate);
		}
	}

	void immuneBlink() {
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		sprite.enabled = !sprite.enabled;
	}

	public void LvLUp() {
		LevelUpBackground.lvlUpBack.activate();
	}
}

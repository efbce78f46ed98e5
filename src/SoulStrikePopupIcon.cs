/*
 * Shows the popup icon for the selected character's current attack level. setIcon reads the level
 * only when called, so the icon matches the level at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulStrikePopupIcon : MonoBehaviour {

	public static SoulStrikePopupIcon Instance;

	[Header("Archer Icons")]
	public Sprite archerSsLvl1;
	public Sprite archerSsLvl2,archerSsLvl3;
	[Header("Archer Icons")]
	public Sprite mageSsLvl1;
	public Sprite mageSsLvl2,mageSsLvl3;
	[Header("Archer Icons")]
	public Sprite knightSsLvl1;
	public Sprite knightSsLvl2,knightSsLvl3;
	[Header("Slayer Icons")]
	public Sprite slayerSsLvl1;
	public Sprite slayerSsLvl2,slayerSsLvl3;

	public Image iconImage;

	/// <summary>
	/// Stored in Awake so other scripts can call setIcon without holding a reference.
	/// </summary>
	void Awake() {
		Instance=this;
	}

	public void setIcon() {
		if(WarcherGame.characterSelected == WarcherGame.ARCHER) {
			// Levels outside 1 to 3 match no case and leave the previous sprite in place.
			switch(WarcherGame.ARCHER_SS_LEVEL) {
				case 1:
				iconImage.sprite=archerSsLvl1;
				break;
				case 2:
				iconImage.sprite=archerSsLvl2;
				break;
				case 3:
				iconImage.sprite=archerSsLvl3;
				break;
			}
		}
		else if(WarcherGame.characterSelected == WarcherGame.WIZARD) {
			// Uses WIZARD_SS_LEVEL, which checkSSLevel keeps equal to the wizard's
			// currentSummonId.
			switch(WarcherGame.WIZARD_SS_LEVEL) {
				case 1:
				iconImage.sprite=mageSsLvl1;
				break;
				case 2:
				iconImage.sprite=mageSsLvl2;
				break;
				case 3:
				iconImage.sprite=mageSsLvl3;
				break;
			}
		}
		else if(WarcherGame.characterSelected == WarcherGame.KNIGHT) {
			switch(WarcherGame.KNIGHT_SS_LEVEL) {
				case 1:
				iconImage.sprite=knightSsLvl1;
				break;
				case 2:
				iconImage.sprite=knightSsLvl2;
				break;
				case 3:
				iconImage.sprite=knightSsLvl3;
				break;
			}
		}
		else if(WarcherGame.characterSelected == WarcherGame.SLAYER) {
			switch(WarcherGame.SLAYER_SS_LEVEL) {
				case 1:
				iconImage.sprite=slayerSsLvl1;
				break;
				case 2:
				iconImage.sprite=slayerSsLvl2;
				break;
				case 3:
				iconImage.sprite=slayerSsLvl3;
				break;
			}
		}
	}
}

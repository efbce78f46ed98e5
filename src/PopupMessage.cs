/*
 * Shows the localized text "Popup." plus the id on its canvas, then hides it after showTime
 * seconds through Invoke. The soul strike popup also sets its icon.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Shows a message "Popup.id" of the language file for showTime seconds.
/// </summary>
public class PopupMessage : MonoBehaviour {

	public static PopupMessage popupMsg;

	public const int SOUL_STRIKE_POPUP = 8;
	public Canvas popupCanvas;
	public Text popupText;
	public float showTime;

	void Awake() {
		popupMsg = this;
	}

	public void showPopup(int _id) {
		popupText.text = LanguageManager.Instance.GetTextValue("Popup." + _id);
		// Id 8 also sets the soul strike icon, which needs a SoulStrikePopupIcon instance.
		if (_id == SOUL_STRIKE_POPUP) {
			SoulStrikePopupIcon.Instance.setIcon();
		}
		popupCanvas.enabled = true;
		// Cancels any pending hide first, so a new popup gets its full showTime even while an
		// earlier one is shown.
		CancelInvoke("hidePopup");
		Invoke("hidePopup", showTime);
	}

	void hidePopup() {
		popupCanvas.enabled = false;
	}

	public void hideTowerProtected() {
		LevelManager.Instance.bossEndTx.enabled = false;
	}
}

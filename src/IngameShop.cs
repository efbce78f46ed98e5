/*
 * Closing hides the shop canvas and tells LevelManager that no menu is open.
 */
using UnityEngine;

public class IngameShop : MonoBehaviour {

	public void CloseIngameShop() {
		GetComponent<Canvas>().enabled = false;
		LevelManager.Instance.setCurrentMenu(LevelManager.NO_MENU);
	}
}

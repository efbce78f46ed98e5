/*
 * Each time the object is enabled, moves it to y 4.3, keeping x and setting z to 0;
 * KillOnAnimationEnd deactivates it.
 */
using UnityEngine;

public class LightningDrop : MonoBehaviour
{
	private void KillOnAnimationEnd()
	{
		gameObject.SetActive(false);
	}

	void OnEnable () {
		Vector2 lThisObjectPos;
		lThisObjectPos = this.transform.position;
		lThisObjectPos.y = 4.3f;
		this.transform.position = lThisObjectPos;
	}

}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI hook that forwards the button press to the hero.
/// </summary>
public class SoulStrikeButton : MonoBehaviour {

	Hero hero;
	// Use this for initialization
	void Start () {
		GameObject heroO = GameObject.FindWithTag("Hero");
		hero = heroO.GetComponent<Hero>();
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void activateSoulStrike() {
		hero.callSoulStrike();
	}

}

/*
 * Plays the game's animated intro as a chain of callbacks: Start moves Coronya into place, and
 * each iTween tween, Invoke or coroutine names the next method to run, walking through five story
 * phases of text and image fades. The current phase picks the story text, and the shared
 * imgFadeTime sets the length of every image fade. Pressing Escape, or Coronya's exit move at the
 * end, calls loadMainMenu, which starts loading MenuScene only once. Because the steps are linked
 * by method-name strings, renaming any of them silently breaks the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class IntroManager : MonoBehaviour {

	//----------  Inspector Values  ------------

	public static IntroManager Instance;

	[Header("Time")]
	public float textFadeTime;
	/// <summary>
	/// Used by every image fade; showBoss1 and showTower1 overwrite it with 0.7 seconds, so from
	/// phase 3 onward the inspector value no longer applies.
	/// </summary>
	public float imgFadeTime;

	[Header("Coronya")]
	public GameObject coronya;
	public Transform storyPos;
	public Transform leavePos;

	[Header("Texts")]
	public Canvas storyTextCanvas;
	public Text storyText;
	public Text skipBttnText;



	//Phases
	[Header("Phase 1")]
	public GameObject fairyArmyObj;
	public GameObject wizardArmyObj;

	[Header("Phase 2")]
	public GameObject fallFairiesObj;
	public GameObject fallWizardsObj;

	[Header("Phase 3")]
	public GameObject bossShadowObj1;
	public GameObject bossShadowObj2;
	public GameObject bossShadowObj3;
	public GameObject bossShadowObj4;
	public GameObject bossShadowObj5;
	public GameObject bossShadowObj6;
	public GameObject bossShadowObj7;
	public GameObject bossShadowObj8;
	public GameObject bossShadowObjEnd;

	[Header("Phase 4")]
	public GameObject towerObj1;
	public GameObject towerObj2;
	public GameObject towerObj3;
	public GameObject towerObj4;
	public GameObject towerObj5;
	public GameObject towerObj6;
	public GameObject towerObj7;
	public GameObject towerObj8;

	[Header("Phase 5")]
	public GameObject archerObj;
	public GameObject wizardObj;
	public GameObject wizardWpObj;
	public GameObject kinaObj;

	public Transform magicDoorArch;
	public Transform magicDoorWiz;
	public Transform magicDoorKina;

	[Header("Music/SFX")]
	public AudioSource music;
	public AudioSource guiSound;


	[Space(20)]
	public Canvas loadingCanvas;
	public Text loadingTx;
	string lang;
	public Text skipText;
	public float blinkTime;

	//Scanlines
	[Header("Scanlines")]
	public GameObject scanlines;

	//---------  Private Members  -------

	enum PhasesEnum { Phase1 = 1, Phase2, Phase3, Phase4, Phase5};
	PhasesEnum introPhases;
	public enum coronyaPos { topPos = 1, exitPos };
	LanguageManager languageManager;

	//---------  Lifecycle Methods  -------

	void Awake() {
		Instance = this;
	}

	void Start () {
		// A stored value of 1 turns the scanline overlay on; any other value turns it off.
		if (DataManager.Instance.getData (DataManager.Scanlines) == 1) {
			scanlines.SetActive (true);
		} else {
			scanlines.SetActive (false);
		}
		// Toggles the skip hint's visibility every blinkTime seconds, starting at once.
		InvokeRepeating("skipBlink",0,blinkTime);
		loadingCanvas.gameObject.SetActive (false);
		checkSoundOptions ();
		introPhases = PhasesEnum.Phase1;
		// The story only begins when this 2-second move finishes and calls startStory.
		moveCoronya(storyPos, 2f, false);
		// Assigns languageManager, which setText and loadMainMenu use; startStory and the first
		// Escape check both run after Start.
		setLanguaje ();
	}

	void Update () {
		// Escape skips the intro at any point; repeated presses are ignored by the guard in
		// loadMainMenu.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			loadMainMenu ();
		}

	}

	//Change language
	public void setLanguaje(){
		//Change language (or set if is the first time opening the game)

		lang = LocalizationManager.Instance.getCurrentLang();

		languageManager =  LanguageManager.Instance;
		languageManager.ChangeLanguage(lang);

		skipBttnText.text = languageManager.GetTextValue("Ingame.Tutorial.SkipBttn");
	}

	public void checkSoundOptions(){
		// Loads the stored settings before they are read; a state of 1 means enabled and any other
		// value disabled.
		DataManager.Instance.initMusicData ();
		if(DataManager.Instance.getMusicState() == 1)
		{
			music.mute = false;
		}
		else
		{
			music.mute = true;
		}


		if(DataManager.Instance.getSFXState() == 1)
		{
			guiSound.volume = 1;
			SoundEffects.Instance.setSFXActive(true);

		}
		else
		{
			guiSound.volume = 0;
			SoundEffects.Instance.setSFXActive(false);

		}
	}

	//Utility functions

	public void fadeText(string _onComplete, bool _in){
		// Tweens the story canvas's CanvasGroup alpha from 0 to 1 (or 1 to 0) over textFadeTime;
		// each step calls changeAlpha, and the end calls the method named by _onComplete on this
		// object.
		Hashtable ht = new Hashtable();
		ht.Add("from", _in ? 0: 1);
		ht.Add("to", _in ? 1 : 0);
		ht.Add("time", textFadeTime);
		ht.Add ("onupdatetarget", gameObject);
		ht.Add ("onupdate", "changeAlpha");
		ht.Add("oncompletetarget", gameObject);
		ht.Add ("oncomplete", _onComplete);
		ht.Add ("easetype", iTween.EaseType.linear);
		iTween.ValueTo(storyTextCanvas.gameObject, ht);
	}
		
	public void changeAlpha(float _val){
		
		// Needs a CanvasGroup on the story canvas; runs on every step of a text fade.
		storyTextCanvas.GetComponent<CanvasGroup>().alpha = _val;

	}

	public void fadeImg(GameObject _obj,string _onComplete, bool _in){
		// With no onupdatetarget, iTween sends OnColorUpdated to _obj itself, so each faded object
		// needs a component with that method. A null _onComplete lets several fades run together
		// while only one of them continues the chain.
		Hashtable ht = new Hashtable();
		ht.Add("from", _in ? 0: 1);
		ht.Add("to", _in ? 1 : 0);
		ht.Add("time", imgFadeTime);
		ht.Add("onupdate", "OnColorUpdated");
		if (_onComplete != null) {
			ht.Add ("oncompletetarget", gameObject);
			ht.Add ("oncomplete", _onComplete);
		}
		iTween.ValueTo(_obj, ht);
	}

	/// <summary>
	/// _isEnd picks the follow-up: false starts the story, true loads the main menu.
	/// </summary>
	public void moveCoronya(Transform _pos, float _time, bool _isEnd){
		Hashtable ht = new Hashtable();
		ht.Add ("position", _pos);
		ht.Add ("time", _time);
		ht.Add ("easetype", iTween.EaseType.linear);
		if (!_isEnd) {
			ht.Add ("oncompletetarget", gameObject);
			ht.Add ("oncomplete", "startStory");
		} else {
			ht.Add ("oncompletetarget", gameObject);
			ht.Add ("oncomplete", "loadMainMenu");

		}
		iTween.MoveTo (coronya,ht);
	}

	public void startStory(){
		introPhases = PhasesEnum.Phase1;
		fadeText("showWizardArmy", true);
		setText((int)introPhases);
	}

	/// <summary>
	/// Phases 1 to 5 map to the localized keys Intro.Phase1 to Intro.Phase5; any other value leaves
	/// the text unchanged.
	/// </summary>
	public void setText(int _phase){
		switch(_phase)
		{
		case 1:
			storyText.text = languageManager.GetTextValue("Intro.Phase1");
			break;
			
		case 2:
			storyText.text = languageManager.GetTextValue("Intro.Phase2");
			break;
			
		case 3:
			storyText.text = languageManager.GetTextValue("Intro.Phase3");
			break;
			
		case 4:
			storyText.text = languageManager.GetTextValue("Intro.Phase4");
			break;
		case 5:
			storyText.text = languageManager.GetTextValue("Intro.Phase5");
			break;
		}
	}

	public void showFairyArmy(){
		fadeImg (fairyArmyObj, "collideArmies", true);

	}

	public void showWizardArmy(){
		// The wizard army fades in first, then the fairy army, then collideArmies runs.
		fadeImg(wizardArmyObj, "showFairyArmy", true); 

	}

	public void collideArmies(){
		// Keeps each army's vertical velocity and sends the armies toward each other at 0.5 units
		// per second; during the 1.1-second wait in loadPhase2, each covers about 0.55 units if
		// nothing else acts on it.
		Vector2 newVelocity1 = new Vector2(0.5f,fairyArmyObj.GetComponent<Rigidbody2D>().velocity.y);
		Vector2 newVelocity2 = new Vector2(-0.5f,wizardArmyObj.GetComponent<Rigidbody2D>().velocity.y);
		fairyArmyObj.GetComponent<Rigidbody2D>().velocity = newVelocity1;
		wizardArmyObj.GetComponent<Rigidbody2D>().velocity = newVelocity2;

		StartCoroutine (loadPhase2 ());
	}

	public IEnumerator loadPhase2(){
		yield return new WaitForSeconds (1.1f);
		// Both armies and the text fade out together, but only the text fade names startPhase2, so
		// phase 2 starts once the text is gone.
		fadeImg (fairyArmyObj, null, false);
		fadeImg (wizardArmyObj, null, false);
		fadeText ("startPhase2", false);
	}

	public void startPhase2(){
		introPhases = PhasesEnum.Phase2;
		setText((int)introPhases);
		fadeText("showFallenFairies", true);
	}

	public void showFallenFairies(){
		fadeImg(fallFairiesObj, "showFallenWizard", true); 
	}

	public void showFallenWizard(){
		fadeImg(fallWizardsObj, "waitEndPhase2", true); 
	}

	public void waitEndPhase2(){
		StartCoroutine (endPhase2 ());
	}

	public IEnumerator endPhase2(){
		yield return new WaitForSeconds (2f);
		// Waits 2 seconds after the fallen wizards appear, then clears both images while the text
		// fade-out leads to phase 3.
		fadeImg (fallFairiesObj, null, false);
		fadeImg (fallWizardsObj, null, false);
		fadeText ("startPhase3", false);
	}

	public void startPhase3(){
		introPhases = PhasesEnum.Phase3;
		setText((int)introPhases);
		fadeText("showBoss1", true);
	}

	public void showBoss1(){
		// From here on every image fade, including the later fade-outs, lasts 0.7 seconds.
		imgFadeTime = 0.7f;
		fadeImg(bossShadowObj1, "showBoss2", true); 
	}

	public void showBoss2(){
		fadeImg(bossShadowObj2, "showBoss3", true); 
	}

	public void showBoss3(){
		fadeImg(bossShadowObj3, "showBoss4", true); 
	}

	public void showBoss4(){
		fadeImg(bossShadowObj4, "showBoss5", true); 
	}

	public void showBoss5(){
		fadeImg(bossShadowObj5, "showBoss6", true); 
	}

	public void showBoss6(){
		fadeImg(bossShadowObj6, "showBoss7", true); 
	}

	public void showBoss7(){
		fadeImg(bossShadowObj7, "showBoss8", true); 
	}

	public void showBoss8(){
		fadeImg(bossShadowObj8, "eyesWait", true); 
	}

	public void eyesWait(){
		// Holds 0.4 seconds after the eighth shadow before the final shadow fades in.
		Invoke("showBossEnd", .4f);
	}

	public void showBossEnd(){
		fadeImg(bossShadowObjEnd, "waitEndPhase3", true); 
	}

	public void waitEndPhase3(){
		StartCoroutine (endPhase3 ());
	}

	public IEnumerator endPhase3(){
		yield return new WaitForSeconds (2f);
		// All nine shadows fade out at once with no callback; the text fade alone moves on to
		// phase 4.
		fadeImg (bossShadowObj1, null, false);
		fadeImg (bossShadowObj2, null, false);
		fadeImg (bossShadowObj3, null, false);
		fadeImg (bossShadowObj4, null, false);
		fadeImg (bossShadowObj5, null, false);
		fadeImg (bossShadowObj6, null, false);
		fadeImg (bossShadowObj7, null, false);
		fadeImg (bossShadowObj8, null, false);
		fadeImg (bossShadowObjEnd, null, false);
		fadeText ("startPhase4", false);
	}

	public void startPhase4(){
		introPhases = PhasesEnum.Phase4;
		setText((int)introPhases);
		fadeText("showTower1", true);
	}

	public void showTower1(){
		imgFadeTime = 0.7f;
		fadeImg(towerObj1, "showTower2", true); 
	}

	public void showTower2(){
		fadeImg(towerObj2, "showTower3", true); 
	}

	public void showTower3(){
		fadeImg(towerObj3, "showTower4", true); 
	}

	public void showTower4(){
		fadeImg(towerObj4, "showTower5", true); 
	}

	public void showTower5(){
		fadeImg(towerObj5, "showTower6", true); 
	}

	public void showTower6(){
		fadeImg(towerObj6, "showTower7", true); 
	}

	public void showTower7(){
		fadeImg(towerObj7, "showTower8", true); 
	}

	public void showTower8(){
		fadeImg(towerObj8, "waitEndPhase4", true); 
	}

	public void waitEndPhase4(){
		StartCoroutine (endPhase4 ());
	}

	public IEnumerator endPhase4(){
		yield return new WaitForSeconds (2f);
		// All eight tower images fade out together; the text fade-out alone leads to phase 5.
		fadeImg (towerObj1, null, false);
		fadeImg (towerObj2, null, false);
		fadeImg (towerObj3, null, false);
		fadeImg (towerObj4, null, false);
		fadeImg (towerObj5, null, false);
		fadeImg (towerObj6, null, false);
		fadeImg (towerObj7, null, false);
		fadeImg (towerObj8, null, false);
		fadeText ("startPhase5", false);
	}

	public void startPhase5(){
		introPhases = PhasesEnum.Phase5;
		setText((int)introPhases);
		// Phase 5 sets its text without a text fade-in; the canvas alpha stays at 0 from the phase
		// 4 fade-out until showFinalText sets it to 1.
		showHeroes ();
	}

	public void showHeroes(){
		// The four heroes fade in together; only Kina's fade continues to heroesWait.
		fadeImg (archerObj, null, true);
		fadeImg (wizardObj, null, true);
		fadeImg (wizardWpObj, null, true);
		fadeImg (kinaObj, "heroesWait", true);
	}

	public void heroesWait(){
		// Timeline from here: 2 s to the first tower hit, +0.5 s to the second hit, +0.5 s to
		// muting the music, +0.6 s to the final text, +1 s to the doors.
		Invoke ("playTowerDmg", 2f);
	}

	public void playTowerDmg(){
		SoundEffects.Instance.PlayTowerDamage ();
		CameraShake.camShk.start2Shake();
		Invoke ("playTowerDmg2", 0.5f);

	}

	public void playTowerDmg2(){
		SoundEffects.Instance.PlayTowerDamage ();
		CameraShake.camShk.start2Shake();
		Invoke ("stopMusic", 0.5f);
	}

	public void stopMusic(){
		music.mute = true;
		Invoke ("showFinalText", .6f);
	}

	public void showFinalText(){
		storyTextCanvas.GetComponent<CanvasGroup> ().alpha = 1;
		Invoke ("callDoors", 1f);
	}

	public void callDoors(){
		// Spawns a door copy at the archer's, wizard's and Kina's x and y with z -1 and plays its
		// closing animation; wizardWpObj gets no door.
		Transform newObjArch = Instantiate(magicDoorArch);
		Transform newObjWiz = Instantiate(magicDoorWiz);
		Transform newObjKina = Instantiate(magicDoorKina);
		newObjArch.transform.position = new Vector3(archerObj.transform.position.x,archerObj.transform.position.y, -1f);
		newObjWiz.transform.position = new Vector3(wizardObj.transform.position.x,wizardObj.transform.position.y, -1f);
		newObjKina.transform.position = new Vector3(kinaObj.transform.position.x,kinaObj.transform.position.y,-1f);
		newObjArch.GetComponent<Animator> ().Play ("MagicDoorClose");
		newObjWiz.GetComponent<Animator> ().Play ("MagicDoorClose");
		newObjKina.GetComponent<Animator> ().Play ("MagicDoorClose");
	}

	public void hideHeroes(){
		// Hides all four hero objects; after 0.5 seconds Coronya moves to leavePos in 0.5 seconds,
		// and that move's completion loads the menu.
		archerObj.SetActive (false);
		wizardObj.SetActive (false);
		wizardWpObj.SetActive (false);
		kinaObj.SetActive (false);
		Invoke ("coronyaLeave", 0.5f);
	}

	public void coronyaLeave(){
		moveCoronya (leavePos, 0.5f, true);
	}



	// Cleared by the first load, so later Escape presses or the exit move start no other load.
	bool lselectLevel = true;
	public void loadMainMenu(){
		// The loading label is set on every call, but the load itself starts only on the first.
		loadingTx.text = languageManager.GetTextValue ("GUI.Loading");
		if (lselectLevel) {
			WarcherGame.showAnimIntro = true;
			storyTextCanvas.GetComponent<CanvasGroup>().alpha = 0;
			// Started by name, so the coroutine must keep the name LoadMainMenu.
			StartCoroutine ("LoadMainMenu");
			lselectLevel = false;
			WarcherGame.showAnimIntro = true;
			// Shifts the main camera 100 units along each axis as the loading canvas is shown.
			Camera.main.transform.position = Camera.main.transform.position + new Vector3 (100, 100, 100);
			loadingCanvas.gameObject.SetActive (true);
		}
	}

	public IEnumerator LoadMainMenu(){
		// Yields one frame at a time until MenuScene has finished loading; the single-mode scene
		// load then replaces this scene.
		AsyncOperation async = SceneManager.LoadSceneAsync("MenuScene");
		while (!async.isDone) {
			yield return 0;
		}
	}

	public void skipBlink(){
		// Alternates the skip hint between fully transparent and opaque; a shown hint has alpha of
		// at least 1, so the next call hides it.
		if (skipText.color.a >= 1) {
			skipText.color = new Color (255, 255, 255, 0);
		} else {
			skipText.color = new Color (255, 255, 255, 255);
		}
	}
}

/*
 * Builds the intro scene, drives the engine a frame or a span at a time, and checks what a player
 * would see and hear: the five story texts, the fairy army fading in and out, the camera shake,
 * the skip key, the saved settings and the fallback when a language has no file. Every test starts
 * from IntroScene.Build and reads the IntroManager it returns, so each check goes through the
 * scene's own components rather than through private state.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class IntroTests {

	[Fact]
	public void IntroTellsTheStoryThenLoadsTheMenu() {
		// Cleared first so that the last assertion proves the intro itself sets the flag once it
		// finishes.
		WarcherGame.showAnimIntro = false;
		IntroManager intro = IntroScene.Build();
		Engine.Run(0.1f);
		Assert.False(intro.music.mute);
		List<string> texts = new List<string>();
		float fairyAlpha = 0;
		bool shaken = false;
		// Stops at the menu scene or after 60 game seconds, so an intro that never ends fails the
		// test instead of looping forever.
		while (SceneManager.GetActiveScene().name != "MenuScene" && Time.time < 60) {
			Engine.Step(1f / 60);
			// Keeps each distinct text once, in the order it first appears, so the list can be
			// compared phase by phase with the language file.
			if (intro.storyText.text != null && !texts.Contains(intro.storyText.text))
				texts.Add(intro.storyText.text);
			// The highest alpha seen over the run proves the army faded fully in, while the check
			// after the loop proves it faded back out.
			fairyAlpha = System.Math.Max(fairyAlpha, intro.fairyArmyObj.GetComponent<SpriteRenderer>().color.a);
			// The camera is counted as shaken only while the loading canvas is still hidden, so a
			// camera that moves after loading has begun does not count.
			shaken |= !intro.loadingCanvas.gameObject.activeSelf && Camera.main.transform.position.x != 0;
		}
		Assert.Equal(5, texts.Count);
		for (int phase = 1; phase <= 5; phase++)
			Assert.Equal(LanguageManager.Instance.GetTextValue("Intro.Phase" + phase), texts[phase - 1]);
		Assert.Equal(1, fairyAlpha);
		Assert.Equal(0, intro.fairyArmyObj.GetComponent<SpriteRenderer>().color.a);
		Assert.True(intro.fairyArmyObj.transform.position.x > -4);
		Assert.True(SoundEffects.Instance.towerDamage.isPlaying);
		Assert.True(shaken);
		Assert.True(intro.music.mute);
		Assert.False(intro.archerObj.activeSelf);
		Assert.False(intro.kinaObj.activeSelf);
		Assert.Equal(intro.leavePos.position, intro.coronya.transform.position);
		Assert.True(intro.loadingCanvas.gameObject.activeSelf);
		Assert.Equal("Loading...", intro.loadingTx.text);
		Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
		Assert.True(WarcherGame.showAnimIntro);
	}

	[Fact]
	public void BackKeySkipsTheIntro() {
		IntroManager intro = IntroScene.Build();
		// Eight seconds in, the intro is still running, which the hidden loading canvas confirms
		// before the key is pressed.
		Engine.Run(8);
		Assert.False(intro.loadingCanvas.gameObject.activeSelf);
		// The key reads as released only during the next frame, so a short run has to follow
		// before the result shows.
		Input.Release(KeyCode.Escape);
		Engine.Run(0.1f);
		Assert.True(intro.loadingCanvas.gameObject.activeSelf);
		Assert.Equal("Loading...", intro.loadingTx.text);
		Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void IntroReadsTheSavedSettings() {
		IntroManager intro = IntroScene.Build();
		// Set after Build but before the first Step, so the intro reads these values when its
		// behaviours start on that frame.
		PlayerPrefs.SetInt(DataManager.Scanlines, 1);
		PlayerPrefs.SetInt("Music", 0);
		Engine.Step(1f / 60);
		Assert.True(intro.scanlines.activeSelf);
		Assert.True(intro.music.mute);
		Assert.Equal(0, intro.guiSound.volume);
		Assert.Equal("Skip", intro.skipBttnText.text);
		SoundEffects.Instance.PlayTowerDamage();
		// With Music at 0, a sound effect asked to play stays silent.
		Assert.False(SoundEffects.Instance.towerDamage.isPlaying);
		float alpha = intro.skipText.color.a;
		Engine.Run(0.5f);
		// The skip text's alpha changes within half a second, which shows that it blinks.
		Assert.NotEqual(alpha, intro.skipText.color.a);
	}

	[Fact]
	public void FreshSettingsHideTheScanlinesAndPlayEverything() {
		IntroManager intro = IntroScene.Build();
		Engine.Step(1f / 60);
		Assert.False(intro.scanlines.activeSelf);
		Assert.Equal(1, intro.guiSound.volume);
		SoundEffects.Instance.PlayTowerDamage();
		Assert.True(SoundEffects.Instance.towerDamage.isPlaying);
	}

	[Fact]
	public void LanguageWithNoFileKeepsTheLoadedTexts() {
		IntroManager intro = IntroScene.Build();
		LanguageManager.Instance.ChangeLanguage("en");
		// No language file exists for "xx", so the texts already loaded in English must stay in
		// place.
		PlayerPrefs.SetString("Language", "xx");
		Engine.Step(1f / 60);
		Assert.Equal("Skip", intro.skipBttnText.text);
	}
}

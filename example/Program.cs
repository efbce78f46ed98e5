/*
 * Command-line driver. Main parses the arguments and either runs the intro or runs a story-mode
 * game for one hero at a chosen strike level. Both paths step the engine at 60 frames a second.
 * Each one prints, with a time stamp, only the values that changed since the last frame. In the
 * game, playSecond acts as the player once per second, and the run stops when the first soul
 * strike ends or after 60 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the intro, or a level of the game for a hero, and plays it frame by frame.
/// </summary>
public static class Program {

	const string USAGE = "usage: intro | game archer|wizard|knight|slayer [1|2|3]";
	static readonly string[] HEROES = { "archer", "wizard", "knight", "slayer" };

	public static int Main(string[] _args) {
		if (_args.Length == 1 && _args[0] == "intro") {
			playIntro();
			return 0;
		}
		// Example: "game knight 2" gives IndexOf 2, so hero 3. An unknown hero name gives -1 + 1 =
		// 0, and so does a wrong argument count.
		int hero = _args.Length >= 2 && _args.Length <= 3 && _args[0] == "game" ? Array.IndexOf(HEROES, _args[1]) + 1 : 0;
		int level = 1;
		// level stays 1 when there is no third argument. A failed TryParse sets level to 0, which
		// the range check rejects.
		if (hero == 0 || (_args.Length == 3 && (!int.TryParse(_args[2], out level) || level < 1 || level > 3))) {
			Console.WriteLine(USAGE);
			return 1;
		}
		playGame(hero, level);
		return 0;
	}

	static void playIntro() {
		IntroManager intro = IntroScene.Build();
		string shown = null;
		// There is no frame limit: the loop only ends once the active scene is named MenuScene.
		while (SceneManager.GetActiveScene().name != "MenuScene") {
			Engine.Step(1f / 60);
			// Prints each new non-null story text once.
			if (intro.storyText.text != shown && intro.storyText.text != null) {
				shown = intro.storyText.text;
				say(shown);
			}
		}
		say(intro.loadingTx.text);
		say("scene loaded: " + SceneManager.GetActiveScene().name);
	}

	static void playGame(int _hero, int _level) {
		GameScene scene = GameScene.Build(_hero, WarcherGame.STORY_MODE);
		// Must follow Build, which zeroes every strike level and empties PlayerPrefs.
		System.Reflection.FieldInfo ssLevel = GameScene.prepareStrike(_hero, _level);
		string lastLevel = null;
		float lastBar = 0;
		bool charge = false, striking = false;
		// At most 3600 frames, which is 60 seconds at 1/60 second per frame.
		for (int frame = 1; frame <= 60 * 60; frame++) {
			Engine.Step(1f / 60);
			if (frame % 60 == 0) {
				playSecond(scene);
			}
			Text levelText = LvLManager.Instance.GetComponent<Text>();
			if (levelText.text != lastLevel) {
				lastLevel = levelText.text;
				say(lastLevel.Trim());
			}
			if (scene.bar.value != lastBar) {
				lastBar = scene.bar.value;
				say("bar " + lastBar + "/" + scene.bar.maxValue);
			}
			if (SoulStrike.haveSoulStrike != charge) {
				charge = SoulStrike.haveSoulStrike;
				// The level is read through reflection on each change, so the current value is
				// printed.
				say(charge ? "soul strike ready, level " + ssLevel.GetValue(null) : "soul strike used");
			}
			if (SoulStrike.soulStrk.isActive != striking) {
				striking = SoulStrike.soulStrk.isActive;
				Transform effect = SoulStrike.soulStrk.currentSSPref;
				say(striking ? "strike started: " + (effect ? effect.gameObject.name : "crosses") : "strike ended");
				// The run ends as soon as the first strike finishes.
				if (!striking) {
					return;
				}
			}
		}
		say("time is up");
	}

	// Each second the player shoots the first enemy down, hits each gem, and strikes once charged.
	static void playSecond(GameScene _scene) {
		// Picks the first enemy in creation order that is still active, and passes its whole life
		// as the hit value.
		Enemy target = _scene.enemies.Find(enemy => enemy.gameObject.activeInHierarchy);
		if (target != null) {
			target.checkEnemyHitType(target.life);
		}
		foreach (GameObject gem in GameObject.FindGameObjectsWithTag("SoulStrikeGem")) {
			// A gem whose collider is disabled is skipped.
			if (!gem.GetComponent<BoxCollider2D>().enabled) {
				continue;
			}
			// The knight is moved onto each gem; other heroes get an arrow copy placed on it.
			if (WarcherGame.characterSelected == WarcherGame.KNIGHT) {
				_scene.hero.transform.position = gem.transform.position;
			} else {
				UnityEngine.Object.Instantiate(_scene.arrow, gem.transform.position, Quaternion.identity);
			}
		}
		if (SoulStrike.haveSoulStrike) {
			_scene.button.activateSoulStrike();
		}
	}

	static void say(string _line) {
		// Example: at 1.5 seconds this prints "  1.50s  " followed by the line.
		Console.WriteLine(Time.time.ToString("0.00").PadLeft(6) + "s  " + _line);
	}
}

/*
 * Tests the soul strike feature from start to end: gems dropped by SoulStrikeGems are hit and fly
 * into the bar, a full bar grants a charge at a hero's level, and the strike button runs that
 * hero's strike until it ends and leaves the hero briefly immune. Each test starts with
 * GameScene.Build and advances time with Engine.Step or Engine.Run, then reads static state such
 * as SoulStrike.haveSoulStrike, the WarcherGame level fields and the singleton instances. The
 * tests depend on that shared static state, which is why some of them reset flags by hand between
 * steps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StrikeTests {

	/// <summary>
	/// One frame runs before the bar is filled and one after. FullBarGrantsTheCharge shows that
	/// increaseBar(3) on an empty bar is enough to grant the charge at the prepared level.
	/// </summary>
	static GameScene charge(int _hero, int _level, int _mode = WarcherGame.STORY_MODE) {
		GameScene scene = GameScene.Build(_hero, _mode);
		GameScene.prepareStrike(_hero, _level);
		Engine.Step(1f / 60);
		SoulStrikeBar.instance.increaseBar(3);
		Engine.Step(1f / 60);
		return scene;
	}

	/// <summary>
	/// No frame is stepped after the press, so callers see the state immediately after activation.
	/// </summary>
	static GameScene strike(int _hero, int _level) {
		GameScene scene = charge(_hero, _level);
		scene.button.activateSoulStrike();
		return scene;
	}

	/// <summary>
	/// Returns null when no gem was spawned; UnpickedGemVanishesAndNoneDropsAtZeroPercent relies on
	/// that.
	/// </summary>
	static GameObject dropGem(Vector2 _pos) {
		SoulStrikeGems.Instance.checkGemDrop(_pos);
		return GameObject.FindWithTag("SoulStrikeGem");
	}

	[Fact]
	public void GemHitByAnArrowFliesIntoTheBar() {
		// The arrow is spawned on the gem's position so that it hits on the next frame. The gem
		// must switch to its hit sprite and the arrow must be deactivated. The bar stays at 0 for
		// the first 0.2 s and reads 1 after 2.2 s.
		GameScene scene = GameScene.Build(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		Engine.Step(1f / 60);
		GameObject gem = dropGem(new Vector2(0, -2.5f));
		GameObject arrow = Object.Instantiate(scene.arrow, gem.transform.position, Quaternion.identity);
		Engine.Step(1f / 60);
		Assert.Equal("GemHit", gem.GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(arrow.activeSelf);
		Engine.Run(0.2f);
		Assert.True(SoundEffects.Instance.ssGem.isPlaying);
		Assert.False(gem.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0, scene.bar.value);
		Engine.Run(2);
		Assert.Equal(1, scene.bar.value);
		Assert.Equal("SSBarBlink", SoulStrikeBar.instance.ssBarBackground.GetComponent<Animator>().stateName);
		Assert.False(gem.activeSelf);
	}

	[Fact]
	public void GemBreaksForSpellsAndTheKnightsTouchOnly() {
		// A rock with a plain collider must leave the gem unbroken. A collider tagged "Spell"
		// breaks the gem and is itself deactivated. The knight moved onto a second gem at (4, 0)
		// breaks that one too.
		GameScene scene = GameScene.Build(WarcherGame.KNIGHT, WarcherGame.STORY_MODE);
		Engine.Step(1f / 60);
		GameObject gem = dropGem(new Vector2(0, 0));
		GameObject rock = SceneParts.obj("Rock");
		rock.AddComponent<BoxCollider2D>();
		Engine.Step(1f / 60);
		Assert.True(gem.GetComponent<BoxCollider2D>().enabled);
		GameObject spell = SceneParts.obj("Spell");
		spell.tag = "Spell";
		spell.AddComponent<Spell>();
		spell.AddComponent<BoxCollider2D>();
		Engine.Step(1f / 60);
		Assert.False(spell.activeSelf);
		Assert.True(gem.GetComponent<SoulStrikeGem>().hitted);
		GameObject touched = dropGem(new Vector2(4, 0));
		scene.hero.transform.position = new Vector3(4, 0);
		Engine.Step(1f / 60);
		Assert.True(touched.GetComponent<SoulStrikeGem>().hitted);
	}

	[Fact]
	public void UnpickedGemVanishesAndNoneDropsAtZeroPercent() {
		// An uncollected gem must still be active at 5.9 s and gone by 6.1 s.
		GameScene.Build(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		Engine.Step(1f / 60);
		GameObject gem = dropGem(new Vector2(0, 0));
		Engine.Run(5.9f);
		Assert.True(gem.activeSelf);
		Engine.Run(0.2f);
		Assert.False(gem.activeSelf);
		// With dropPercent at 0, checkGemDrop spawns nothing, so dropGem returns null.
		SoulStrikeGems.Instance.dropPercent = 0;
		Assert.Null(dropGem(new Vector2(0, 0)));
	}

	[Fact]
	public void FullBarGrantsTheCharge() {
		// The charge must empty and hide the bar and show the popup with the level 2 icon. Filling
		// the bar again while charged raises its value to 3 but not the level. The popup closes
		// within 2.1 s.
		GameScene scene = charge(WarcherGame.ARCHER, 2);
		Assert.True(SoulStrike.haveSoulStrike);
		Assert.Equal(2, WarcherGame.ARCHER_SS_LEVEL);
		Assert.Equal(0, scene.bar.value);
		Assert.False(scene.bar.gameObject.activeSelf);
		Assert.True(PopupMessage.popupMsg.popupCanvas.enabled);
		Assert.Equal("Soul strike ready!", PopupMessage.popupMsg.popupText.text);
		Assert.Equal("archerSsLvl2", SoulStrikePopupIcon.Instance.iconImage.sprite.name);
		Assert.NotNull(ArrowSoulStrikePool.arrowssPool);
		SoulStrikeBar.instance.increaseBar(3);
		Assert.Equal(3, scene.bar.value);
		Assert.Equal(2, WarcherGame.ARCHER_SS_LEVEL);
		Engine.Run(2.1f);
		Assert.False(PopupMessage.popupMsg.popupCanvas.enabled);
	}

	[Fact]
	public void StrikeLevelStopsAtTheUnlockedMax() {
		charge(WarcherGame.KNIGHT, 1);
		Assert.Equal(1, WarcherGame.KNIGHT_SS_LEVEL);
		// The charge is cleared and the bar refilled; the knight's level must stay at 1.
		SoulStrike.haveSoulStrike = false;
		SoulStrikeBar.instance.increaseBar(3);
		Assert.Equal(1, WarcherGame.KNIGHT_SS_LEVEL);
		charge(WarcherGame.SLAYER, 3);
		Assert.Equal(3, WarcherGame.SLAYER_SS_MAX_LEVEL);
		Assert.Equal(3, WarcherGame.SLAYER_SS_LEVEL);
	}

	[Fact]
	public void ReadyIndicatorAndTip() {
		GameScene.Build(WarcherGame.KNIGHT, WarcherGame.STORY_MODE);
		// With the "Tutorial" pref set, the tip canvas appears within 1 s of the charge and is
		// gone 6 s later. The ready canvas follows haveSoulStrike within one frame.
		PlayerPrefs.SetInt("Tutorial", 1);
		WarcherGame.KNIGHT_SS_LEVEL = 2;
		Engine.Step(1f / 60);
		SoulStrike strike = SoulStrike.soulStrk;
		Assert.False(strike.soulStrikeReadyC.enabled);
		SoulStrike.haveSoulStrike = true;
		Engine.Step(1f / 60);
		Assert.True(strike.soulStrikeReadyC.enabled);
		Assert.Equal("SoulStrikeReadyKnight2", strike.soulSReadyImg.GetComponent<Animator>().stateName);
		Engine.Run(1);
		Assert.True(strike.tutoCanvas.activeSelf);
		Engine.Run(6);
		Assert.False(strike.tutoCanvas.activeSelf);
		SoulStrike.haveSoulStrike = false;
		Engine.Step(1f / 60);
		Assert.False(strike.soulStrikeReadyC.enabled);
	}

	[Fact]
	public void TapHidesTheTipAndArcadeShowsNone() {
		// Pressing the button must hide an open tip at once. The scene is then rebuilt in arcade
		// mode, where the same steps never show the tip.
		GameScene scene = GameScene.Build(WarcherGame.WIZARD, WarcherGame.STORY_MODE);
		PlayerPrefs.SetInt("Tutorial", 1);
		Engine.Step(1f / 60);
		SoulStrikeBar.instance.increaseBar(3);
		Engine.Run(1.1f);
		Assert.Equal("SoulStrikeReadyMage", SoulStrike.soulStrk.soulSReadyImg.GetComponent<Animator>().stateName);
		Assert.True(SoulStrike.soulStrk.tutoCanvas.activeSelf);
		scene.button.activateSoulStrike();
		Assert.False(SoulStrike.soulStrk.tutoCanvas.activeSelf);
		GameScene.Build(WarcherGame.WIZARD, WarcherGame.ARCADE_MODE);
		PlayerPrefs.SetInt("Tutorial", 1);
		Engine.Step(1f / 60);
		SoulStrikeBar.instance.increaseBar(3);
		Engine.Run(1.1f);
		Assert.False(SoulStrike.soulStrk.tutoCanvas.activeSelf);
	}

	[Fact]
	public void StrikeButtonStartsTheStrike() {
		// One press must count one use, lock the controls, make the hero immune, start the level's
		// prefab and clear the charge.
		GameScene scene = strike(WarcherGame.ARCHER, 1);
		Assert.Equal(1, SoulStrike.ssUsedTotal);
		Assert.Equal(1, SoulStrike.soulStrk.getSSused());
		Assert.True(scene.hero.isDoingSS && scene.hero.isImmuneAfterSS);
		Assert.Equal("Idle", scene.hero.GetComponent<Animator>().stateName);
		Assert.True(LevelManager.Instance.isControlBlocked);
		Assert.True(SoulStrike.soulStrk.isActive);
		Assert.Equal("ArrowRain(Clone)", SoulStrike.soulStrk.currentSSPref.name);
		Assert.True(SoundEffects.Instance.arrowRain.isPlaying);
		Assert.False(SoulStrike.haveSoulStrike);
	}

	[Fact]
	public void StrikeIsRefusedWhileBlockedOrInTheTutorialOrWithoutCharge() {
		// Blocked controls and an active tutorial each refuse the press but keep the charge. With
		// no charge held, the press starts nothing and the use count stays at 0.
		GameScene scene = charge(WarcherGame.ARCHER, 1);
		LevelManager.Instance.isControlBlocked = true;
		scene.button.activateSoulStrike();
		LevelManager.Instance.isControlBlocked = false;
		Tutorial.tut.isSSTutoActive = true;
		scene.button.activateSoulStrike();
		Assert.True(SoulStrike.haveSoulStrike);
		Assert.False(SoulStrike.soulStrk.isActive);
		Tutorial.tut.isSSTutoActive = false;
		SoulStrike.haveSoulStrike = false;
		scene.button.activateSoulStrike();
		Assert.Equal(0, SoulStrike.ssUsedTotal);
		Assert.False(scene.hero.isDoingSS);
	}

	[Fact]
	public void ArcherRainReleasesTheLevelsProjectilesThenStops() {
		GameScene scene = strike(WarcherGame.ARCHER, 2);
		Transform spawner = SoulStrike.soulStrk.currentSSPref;
		// Over 30 frames (0.5 s), the spawner's largest x is tracked. It must not exceed 11.5, and
		// the spawner must end left of that peak, so it has turned back.
		float maxX = -100;
		for (int frame = 0; frame < 30; frame++) {
			Engine.Step(1f / 60);
			maxX = System.Math.Max(maxX, spawner.position.x);
		}
		Assert.True(maxX <= 11.5f && spawner.position.x < maxX);
		List<GameObject> released = ArrowSoulStrikePool.arrowssPool.projectileeffectList.FindAll(p => p.activeSelf);
		Assert.InRange(released.Count, 25, 30);
		Assert.Equal("RainLance(Clone)", released[0].name);
		Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
		// The strike started 0.5 s earlier, so it must still run at 2.4 s and be over by 2.6 s,
		// with the bar shown again.
		Engine.Run(1.9f);
		Assert.True(SoulStrike.soulStrk.isActive);
		Engine.Run(0.2f);
		Assert.False(SoulStrike.soulStrk.isActive);
		Assert.True(scene.bar.gameObject.activeSelf);
	}

	[Fact]
	public void WizardSummonsTheLevelsSummon() {
		strike(WarcherGame.WIZARD, 2);
		Assert.Equal(2, Wizard.wiz.currentSummonId);
		Assert.Equal("SummonGharia(Clone)", SoulStrike.soulStrk.currentSSPref.name);
		Assert.NotNull(KnightSSPool.ssKnightPool);
	}

	[Fact]
	public void KnightAxeFallsHittingWhatItTouches() {
		GameScene.Build(WarcherGame.KNIGHT, WarcherGame.STORY_MODE);
		// The boss is moved to the origin so the falling axe reaches it. After 1 s the enemies'
		// and the boss's lives show what was hit. The strike must be over by 1.5 s.
		GameScene scene = strike(WarcherGame.KNIGHT, 2);
		scene.boss.transform.position = new Vector3(0, 0);
		Engine.Run(1);
		Assert.Equal(1, scene.enemies[1].life);
		Assert.Equal(3, scene.enemies[0].life);
		Assert.Equal(15, scene.boss.life);
		Assert.True(SoulStrike.soulStrk.isActive);
		Engine.Run(0.5f);
		Assert.False(SoulStrike.soulStrk.isActive);
		// Unity compares a destroyed object as false, so this checks that the prefab instance was
		// destroyed.
		Assert.False(SoulStrike.soulStrk.currentSSPref);
		Assert.True(scene.bar.gameObject.activeSelf);
	}

	[Fact]
	public void KnightKatanaTurnsAtTheEndAndEndsOnItsReturn() {
		// By 1.1 s the katana is mirrored and rotated, and the strike is still active. By 2.1 s it
		// is over. Level 1 uses the scimitar instead.
		strike(WarcherGame.KNIGHT, 3);
		Transform katana = SoulStrike.soulStrk.currentSSPref;
		Engine.Run(1.1f);
		Assert.Equal(-1, katana.localScale.x);
		Assert.Equal(-90, katana.rotation.eulerAngles.z);
		Assert.True(SoulStrike.soulStrk.isActive);
		Engine.Run(1);
		Assert.False(SoulStrike.soulStrk.isActive);
		strike(WarcherGame.KNIGHT, 1);
		Assert.Equal("Scimitar(Clone)", SoulStrike.soulStrk.currentSSPref.name);
	}

	[Fact]
	public void SlayerRingOfCrosses() {
		// The hero is moved off-screen to (-1000, -1000) while ssTempHero performs the strike.
		GameScene scene = strike(WarcherGame.SLAYER, 2);
		GameObject figure = scene.hero.ssTempHero;
		Assert.Equal(new Vector3(-1000, -1000), scene.hero.transform.position);
		Assert.True(figure.activeSelf && scene.hero.GetComponent<Slayer>().ssActive);
		Engine.Run(0.4f);
		Assert.Equal(SoulStrike.soulStrk.slayerSSpos.position, figure.transform.position);
		Assert.Equal("SoulStrike", figure.GetComponent<Animator>().stateName);
		// Each of the 12 crosses must lie 0.7 to 0.8 units from (0, 2.8) and move toward that
		// point at speed 3. Velocity equals the unit vector to the centre times 3.
		GameObject[] crosses = GameObject.FindGameObjectsWithTag("CrossSS");
		Assert.Equal(12, crosses.Length);
		Vector2 centre = new Vector2(0, 2.8f);
		foreach (GameObject cross in crosses) {
			Vector2 toCentre = centre - (Vector2)cross.transform.position;
			Assert.InRange(toCentre.magnitude, 0.7f, 0.8f);
			Assert.InRange(Vector3.Distance(toCentre.normalized * 3, cross.GetComponent<Rigidbody2D>().velocity), 0, 0.001f);
		}
		// At 2.9 s the strike is over and the hero is back at (-6, -3). Immunity holds at 5.3 s
		// after the press and is gone by 5.5 s.
		Engine.Run(2.5f);
		Assert.False(SoulStrike.soulStrk.isActive);
		Assert.Equal(new Vector3(-6, -3), scene.hero.transform.position);
		Assert.False(figure.activeSelf);
		Assert.True(scene.bar.gameObject.activeSelf);
		Engine.Run(2.4f);
		Assert.True(scene.hero.isImmuneAfterSS);
		Engine.Run(0.2f);
		Assert.False(scene.hero.isImmuneAfterSS);
	}

	[Fact]
	public void StrikeEndLeavesTheHeroImmuneForAWhile() {
		GameScene scene = strike(WarcherGame.ARCHER, 1);
		// Stopping the strike at once must free the hero and the controls and return the hero to
		// Idle.
		SoulStrike.soulStrk.setStopSS();
		Assert.False(SoulStrike.soulStrk.isActive || scene.hero.isDoingSS || LevelManager.Instance.isControlBlocked);
		Assert.Equal("Idle", scene.hero.GetComponent<Animator>().stateName);
		SpriteRenderer sprite = scene.hero.GetComponent<SpriteRenderer>();
		bool blinked = false;
		// Over 80 frames, about 1.33 s, the sprite must be hidden at least once, and the hero must
		// still be immune. Within 0.2 s more, immunity ends and the sprite is left visible.
		for (int frame = 0; frame < 80; frame++) {
			Engine.Step(1f / 60);
			blinked |= !sprite.enabled;
		}
		Assert.True(blinked && scene.hero.isImmuneAfterSS);
		Engine.Run(0.2f);
		Assert.False(scene.hero.isImmuneAfterSS);
		Assert.True(sprite.enabled);
	}
}

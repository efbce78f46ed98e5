/*
 * Builds the game scene for a given hero and mode, then checks level start-up, the in-game shops,
 * the layout on wide screens, the back-button menu chain, level-end banners, boss time, waves, XP
 * levels and enemy deaths. Most tests go through start, which steps one frame so that every
 * behaviour has woken and started before the test acts. Tests that must change settings or the
 * screen size before that first frame call GameScene.Build and Engine.Step themselves. Results are
 * read back through the scene's static singletons, such as LevelManager.Instance and
 * LvLManager.Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests {

	/// <summary>
	/// One frame of 1/60 s is enough for the scene's behaviours to wake and run Start.
	/// </summary>
	static GameScene start(int _hero, int _mode) {
		GameScene scene = GameScene.Build(_hero, _mode);
		Engine.Step(1f / 60);
		return scene;
	}

	/// <summary>
	/// Active flags in a fixed order: archer, wizard, knight, slayer, which is the order the
	/// expected arrays use.
	/// </summary>
	static bool[] shops() {
		IngameShopLoader loader = IngameShopLoader.inShopLoader;
		return new[] { loader.archerShop.activeSelf, loader.wizardShop.activeSelf, loader.knightShop.activeSelf, loader.slayerShop.activeSelf };
	}

	[Fact]
	public void OnlyTheSelectedHerosShopShows() {
		GameScene.Build(WarcherGame.WIZARD, WarcherGame.STORY_MODE);
		// An extra child under the IngameShop object checks that the loader hides children that
		// are none of the four shops.
		GameObject other = SceneParts.obj("Other");
		other.transform.SetParent(GameObject.FindWithTag("IngameShop").transform);
		Engine.Step(1f / 60);
		Assert.Equal(new[] { false, true, false, false }, shops());
		Assert.False(other.activeSelf);
		IngameShopLoader.inShopLoader.activateHeroShop(WarcherGame.KNIGHT);
		Assert.Equal(new[] { false, false, true, false }, shops());
	}

	[Fact]
	public void InTestModeTheConfiguredShopKeepsItsState() {
		start(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		IngameShopLoader loader = IngameShopLoader.inShopLoader;
		TestConfigLoader.testConf.testMode = true;
		TestConfigLoader.testConf.characterSelected = WarcherGame.SLAYER;
		loader.archerShop.SetActive(true);
		// With archerShop cleared, loadAll still has to handle the other shops without it.
		loader.archerShop = null;
		loader.wizardShop.SetActive(true);
		loader.loadAll();
		// In test mode with the slayer configured, loadAll turns off the shops that are not the
		// configured one, even the wizard shop that was just switched on.
		Assert.Equal(new[] { false, false, false }, new[] { loader.wizardShop.activeSelf, loader.knightShop.activeSelf, loader.slayerShop.activeSelf });
		loader.slayerShop.SetActive(true);
		loader.loadAll();
		// Once the configured slayer shop is on, a second loadAll leaves it on.
		Assert.True(loader.slayerShop.activeSelf);
	}

	[Fact]
	public void LevelStartSetsTheSceneUp() {
		GameScene.Build(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		PlayerPrefs.SetInt(DataManager.Scanlines, 1);
		// 2436 by 1125 is a ratio of about 2.17, above two to one, so the HUD should move to the
		// safe-area anchors.
		Screen.width = 2436;
		Screen.height = 1125;
		// Set to a nonzero value so the test can see that level start puts it back to 0.
		SoulStrike.ssUsedTotal = 4;
		Engine.Step(1f / 60);
		LevelManager level = LevelManager.Instance;
		Assert.True(level.scanlines.activeSelf);
		Assert.False(level.resultScr.enabled || level.gameOverText.enabled || level.gameOverButtons.enabled || level.bossEndTx.enabled);
		Assert.Equal("FadeOut", ScreenFade.screenFade.GetComponent<Animator>().stateName);
		Assert.Equal(1, PlayerPrefs.GetInt(DataManager.PLAYER_FIRST_TIME));
		Assert.True(PlayerPrefs.HasKey("TutorialSS"));
		// Level start marks the player as no longer first-time and creates the TutorialSS key with
		// 0.
		Assert.Equal(0, PlayerPrefs.GetInt("TutorialSS"));
		Assert.Equal(0, SoulStrike.ssUsedTotal);
		iPhoneXSafeArea safeArea = iPhoneXSafeArea.Ins;
		Assert.Equal(safeArea.towerPos.position, level.towerLabel.position);
		Assert.Equal(safeArea.comboPos.position, level.comboBar.position);
		Assert.Equal(safeArea.ssTouchHerePos.position, level.ssTapHere.position);
		Assert.Equal(safeArea.ssTouchHerePos.position, level.ssTapTutoHere.position);
	}

	[Fact]
	public void OnAWideScreenOfAtMostTwoToOneTheHudStays() {
		GameScene.Build(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		// 2000 by 1000 is exactly two to one, which is not above the limit, so the HUD stays at
		// its own positions.
		Screen.width = 2000;
		Screen.height = 1000;
		Engine.Step(1f / 60);
		Assert.False(LevelManager.Instance.scanlines.activeSelf);
		Assert.NotEqual(iPhoneXSafeArea.Ins.towerPos.position, LevelManager.Instance.towerLabel.position);
	}

	[Fact]
	public void BackButtonClosesTheOpenMenu() {
		start(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		LevelManager level = LevelManager.Instance;
		PauseManager pause = PauseManager.pauseMngr;
		// The first press opens the pause menu and stops time, and the second closes it and sets
		// the time scale back to 1.
		level.onBackPressed();
		Assert.True(pause.pauseMenu.enabled);
		Assert.Equal(0, Time.timeScale);
		level.onBackPressed();
		Assert.False(pause.pauseMenu.enabled);
		Assert.Equal(1, Time.timeScale);
		pause.settings.enabled = true;
		// The current menu is set by hand to match the window enabled just before, since these
		// lines open the windows directly rather than through their buttons.
		level.setCurrentMenu(LevelManager.SETTINGS_MENU);
		level.onBackPressed();
		Assert.False(pause.settings.enabled);
		pause.leavePopup.enabled = true;
		level.setCurrentMenu(LevelManager.LEAVE_MENU);
		level.onBackPressed();
		Assert.False(pause.leavePopup.enabled);
		// After the leave popup closes, a back press with the pause menu open closes that menu as
		// well.
		pause.pauseMenu.enabled = true;
		level.onBackPressed();
		Assert.False(pause.pauseMenu.enabled);
		Canvas shop = GameObject.FindWithTag("IngameShop").GetComponent<Canvas>();
		level.setCurrentMenu(LevelManager.SHOP_MENU);
		level.onBackPressed();
		Assert.False(shop.enabled);
		// With the shop closed and no menu left open, the next press opens the pause menu again.
		level.onBackPressed();
		Assert.True(pause.pauseMenu.enabled);
	}

	[Fact]
	public void UnknownMenuNumberDoesNothing() {
		start(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		// 9 matches no menu constant, so the press must change nothing: pause stays closed, the
		// shop stays open and time keeps running.
		LevelManager.Instance.setCurrentMenu(9);
		LevelManager.Instance.onBackPressed();
		Assert.False(PauseManager.pauseMngr.pauseMenu.enabled);
		Assert.True(GameObject.FindWithTag("IngameShop").GetComponent<Canvas>().enabled);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LevelEndShowsItsBannersAndResult() {
		start(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		LevelManager level = LevelManager.Instance;
		AudioSource fanfare = SoundEffects.Instance.fanfare;
		level.showDropChest();
		// The banner and the fanfare appear between 1.6 and 1.8 seconds after the chest is shown.
		Engine.Run(1.6f);
		Assert.False(level.bossEndTx.enabled || fanfare.isPlaying);
		Engine.Run(0.2f);
		Assert.True(level.bossEndTx.enabled && fanfare.isPlaying);
		Assert.Equal("Tower protected!", level.bossEndLabel.text);
		level.hideTowerDefTx();
		Assert.False(level.bossEndTx.enabled);
		level.showTowerDefendedTx();
		Assert.True(level.isLevelEnd && level.resultScr.enabled);
		level.CloseResultScreen();
		Assert.False(level.resultScr.enabled);
		level.showMoreLvlComming();
		Assert.True(level.bossEndTx.enabled);
		Assert.Equal("More levels coming soon!!", level.bossEndLabel.text);
		// Reset by hand so the next call has to start the fanfare again.
		fanfare.isPlaying = false;
		level.targetsModeEnd();
		Assert.True(fanfare.isPlaying);
	}

	[Fact]
	public void BossTimeAndWaves() {
		start(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		Assert.False(LevelManager.Instance.BossTime());
		// In story mode, this call turns boss time on and places the boss in the scene.
		LevelManager.Instance.setBossTime(false);
		Assert.True(LevelManager.Instance.BossTime());
		Assert.True(EnemyCreator.enCrt.bossOnScene);
		Assert.Equal(1, LevelManager.Instance.getCurrentWave());
		LevelManager.Instance.WaveEnded();
		Assert.Equal(2, LevelManager.Instance.getCurrentWave());
		start(WarcherGame.ARCHER, WarcherGame.TARGET_MODE);
		// In target mode, boss time turns on but no boss is placed.
		LevelManager.Instance.setBossTime(true);
		Assert.True(LevelManager.Instance.BossTime());
		Assert.False(EnemyCreator.enCrt.bossOnScene);
	}

	[Fact]
	public void XpRaisesTheLevel() {
		start(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		LvLManager xp = LvLManager.Instance;
		SpriteRenderer flash = LevelUpBackground.lvlUpBack.GetComponent<SpriteRenderer>();
		// 40 XP is short of the 100 needed, so the label still reads level 01; the next 60 make
		// exactly 100, the label reads level 02 and XP goes back to 0.
		xp.increaseXp(40);
		Assert.Equal("Level 01\n", xp.GetComponent<Text>().text);
		xp.increaseXp(60);
		Assert.Equal("Level 02\n", xp.GetComponent<Text>().text);
		Assert.Equal(0, LvLManager.currentXP);
		Assert.Equal(100, xp.getNextLvlExp());
		Assert.True(flash.enabled);
		// The level-up flash is gone within 0.15 seconds.
		Engine.Run(0.15f);
		Assert.False(flash.enabled);
		LvLManager.currentLvL = 4;
		// Going from level 4 to 5 sends the seller flying, and it lands at its landing position
		// within 1.1 seconds.
		xp.increaseXp(100);
		Assert.True(Seller.seller.isFlying);
		Engine.Run(1.1f);
		Assert.False(Seller.seller.isFlying);
		Assert.Equal(Seller.seller.landingPos.position, Seller.seller.transform.position);
	}

	[Fact]
	public void TenthStoryLevelCallsTheBossOnceTheSellerHasLanded() {
		start(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		Animator coronya = Coronya.Instance.GetComponent<Animator>();
		LvLManager.currentLvL = 9;
		LvLManager.Instance.increaseXp(100);
		Assert.Equal("Level 10\n", LvLManager.Instance.GetComponent<Text>().text);
		Assert.True(LevelManager.Instance.BossTime());
		// The boss warning waits for the seller to land: nothing has played after 0.5 seconds, but
		// the warning has by 1.1 seconds.
		Engine.Run(0.5f);
		Assert.Null(coronya.stateName);
		Engine.Run(0.6f);
		Assert.Equal("BossWarning", coronya.stateName);
		// Playing Idle afterwards sticks, which shows the warning is not repeated every frame.
		coronya.Play("Idle");
		Engine.Run(0.1f);
		Assert.Equal("Idle", coronya.stateName);
		// Going from level 19 to 20 brings the warning back, so it comes again at a later boss
		// level.
		LvLManager.currentLvL = 19;
		LvLManager.Instance.increaseXp(100);
		Engine.Run(1.1f);
		Assert.Equal("BossWarning", coronya.stateName);
	}

	[Fact]
	public void ArcadeThresholdGrowsWithTheLevel() {
		start(WarcherGame.ARCHER, WarcherGame.ARCADE_MODE);
		LvLManager.currentLvL = 9;
		LvLManager.Instance.increaseXp(100);
		// In arcade mode, the threshold after reaching level 10 is 127 instead of 100, and boss
		// time stays off.
		Assert.Equal(127, LvLManager.Instance.getNextLvlExp());
		Assert.False(LevelManager.Instance.BossTime());
		LvLManager.Instance.levelUpAfterBoss();
		Assert.Equal(0, LvLManager.currentXP);
	}

	[Theory]
	[InlineData(WarcherGame.BOSS_RUSH_MODE)]
	[InlineData(WarcherGame.BALLOONS_MODE)]
	[InlineData(WarcherGame.TARGET_MODE)]
	public void ModesWithoutXp(int _mode) {
		start(WarcherGame.ARCHER, _mode);
		LvLManager.Instance.increaseXp(500);
		// In these modes, even 500 XP leaves the label empty, XP at 0 and the level at 1.
		Assert.Equal(string.Empty, LvLManager.Instance.GetComponent<Text>().text);
		Assert.Equal(0, LvLManager.currentXP);
		Assert.Equal(1, LvLManager.currentLvL);
	}

	[Fact]
	public void EnemyDiesDroppingASoulAndAGem() {
		GameScene scene = start(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		Enemy enemy = scene.enemies[1];
		// This hit leaves the enemy alive, and the next one kills it.
		enemy.checkEnemyHitType(2);
		Assert.True(enemy.gameObject.activeSelf);
		enemy.checkEnemyHitType(1);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(40, LvLManager.currentXP);
		GameObject soul = SoulDropPool.soulDropPool.soulList.Find(obj => obj.activeSelf);
		// The soul and the gem both drop where the enemy died.
		Assert.Equal(enemy.transform.position, soul.transform.position);
		Assert.Equal(enemy.transform.position, GameObject.FindWithTag("SoulStrikeGem").transform.position);
		scene.boss.checkBossHitType(20);
		Assert.False(scene.boss.gameObject.activeSelf);
		Assert.True(LevelManager.Instance.isBossDefeated);
		// The boss's XP brings the total to 100, which stays there instead of rolling into a new
		// level.
		Assert.Equal(100, LvLManager.currentXP);
		Engine.Run(1.8f);
		Assert.True(LevelManager.Instance.bossEndTx.enabled);
	}

	[Fact]
	public void WithEveryGemInUseTheEnemyStillDies() {
		GameScene scene = start(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		// Five drops at different points put a gem into every use, so no gem is free for the next
		// kill.
		for (int i = 0; i < 5; i++)
			SoulStrikeGems.Instance.checkGemDrop(new Vector2(i, 0));
		scene.enemies[0].checkEnemyHitType(3);
		Assert.False(scene.enemies[0].gameObject.activeSelf);
		Assert.Equal(40, LvLManager.currentXP);
		// The enemy still dies and gives its XP, and the gem count stays at five.
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("SoulStrikeGem").Length);
	}
}

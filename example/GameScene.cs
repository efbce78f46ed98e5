/*
 * Builds a playable game scene in code for one hero and mode. Build first clears the engine and
 * resets the static state that WarcherGame, SoulStrike, LvLManager and PauseManager share between
 * builds. It then adds the managers, the hero, the level UI, the shop, the popups, the soul strike
 * parts (through buildSoulStrike), five enemies and a boss. It returns a GameScene that holds the
 * objects a driver acts on. prepareStrike has to run after Build, because Build sets every strike
 * level back to 0 and Engine.Reset empties PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene for a hero and a mode, as the menu leaves them: the hero, a few enemies and a
/// boss, the HUD, the menus, and the soul strike with its bar, gems and pools.
/// </summary>
public class GameScene {

	/// <summary>
	/// Set by Build. The soul strike code also reads hero, so hero is assigned before
	/// buildSoulStrike runs.
	/// </summary>
	public Hero hero;
	public List<Enemy> enemies = new List<Enemy>();
	public Boss boss;
	public SoulStrikeButton button;
	/// <summary>
	/// The slider of the soul strike bar, with maxValue 3. Program watches its value.
	/// </summary>
	public Slider bar;
	/// <summary>
	/// A prefab kept out of the scene. Program places copies of it on gems.
	/// </summary>
	public GameObject arrow;
	public SoulCatcher catcher;

	/// <summary>
	/// Indexed by hero number minus one, so heroes 1 to 4 map to Archer, Wizard, Knight and Slayer
	/// in this order. The names build both the PlayerPrefs keys and the WarcherGame field names.
	/// </summary>
	static readonly string[] HERO_NAMES = { "Archer", "Wizard", "Knight", "Slayer" };

	/// <summary>
	/// As earlier play leaves it: the hero's strike one level below _level, and the unlocks up to
	/// _level saved, so that the next full bar reaches _level. Returns the hero's level field.
	/// </summary>
	public static System.Reflection.FieldInfo prepareStrike(int _hero, int _level) {
		// A _hero outside 1 to 4 throws IndexOutOfRangeException.
		string name = HERO_NAMES[_hero - 1];
		// Example: for hero 1 and _level 3, this saves ArcherSS2 and ArcherSS3 as 1. A _level of 1
		// or less saves nothing.
		for (int unlock = 2; unlock <= _level; unlock++) {
			PlayerPrefs.SetInt(name + "SS" + unlock, 1);
		}
		// For the archer this reads ARCHER_SS_LEVEL. Using reflection lets one line serve all four
		// heroes. If no public static field has that name, GetField gives null and SetValue then
		// throws.
		System.Reflection.FieldInfo ssLevel = typeof(WarcherGame).GetField(name.ToUpper() + "_SS_LEVEL");
		// The field is static, so the target is null. For example, _level 3 stores 2.
		ssLevel.SetValue(null, _level - 1);
		// Returned so that the caller can read the live level later with GetValue(null).
		return ssLevel;
	}

	public static GameScene Build(int _hero, int _mode) {
		// Clears every object and saved value from any earlier build before anything is added.
		Engine.Reset();
		// _hero and _mode are stored as given, with no range check.
		WarcherGame.characterSelected = _hero;
		WarcherGame.currentMode = _mode;
		WarcherGame.currentLevel = WarcherGame.LEVEL_1;
		// All four heroes start at strike level 0 with max level 1, whichever hero is picked.
		WarcherGame.ARCHER_SS_LEVEL = WarcherGame.WIZARD_SS_LEVEL = WarcherGame.KNIGHT_SS_LEVEL = WarcherGame.SLAYER_SS_LEVEL = 0;
		WarcherGame.ARCHER_SS_MAX_LEVEL = WarcherGame.WIZARD_SS_MAX_LEVEL = WarcherGame.KNIGHT_SS_MAX_LEVEL = WarcherGame.SLAYER_SS_MAX_LEVEL = 1;
		SoulStrike.haveSoulStrike = false;
		SoulStrike.ssTutoUsed = false;
		LvLManager.currentXP = 0;
		LvLManager.currentLvL = 1;
		PauseManager.isLevelRetry = false;

		GameScene scene = new GameScene();
		SceneParts.mainCamera();
		SceneParts.add<DataManager>("DataManager");
		SceneParts.add<LocalizationManager>("LocalizationManager");
		SceneParts.add<Unlockables>("Unlockables");
		SceneParts.add<TestConfigLoader>("TestConfigLoader");
		SceneParts.add<LocalizationIngame>("LocalizationIngame");
		SceneParts.soundEffects();

		scene.hero = SceneParts.add<Hero>("Hero", -6, -3);
		GameObject hero = scene.hero.gameObject;
		hero.tag = "Hero";
		hero.AddComponent<Animator>();
		hero.AddComponent<SpriteRenderer>();
		// Gravity 0 keeps the engine's physics step from pulling the hero down.
		hero.AddComponent<Rigidbody2D>().gravityScale = 0;
		hero.AddComponent<BoxCollider2D>();
		// Only the wizard gets a Wizard component here. The slayer gets Slayer in buildSoulStrike,
		// and the archer and knight get neither.
		if (_hero == WarcherGame.WIZARD) {
			hero.AddComponent<Wizard>();
		}

		LevelManager level = SceneParts.add<LevelManager>("LevelManager");
		// SceneParts.fill takes a function from a member name to the object for that member. Here
		// each name gets its own canvas, created with the flag true.
		SceneParts.fill(level, name => SceneParts.canvas(name, true));
		level.bossEndLabel = SceneParts.add<Text>("BossEndLabel");
		level.btnPause = SceneParts.add<PauseBtn>("PauseBtn");
		level.scanlines = SceneParts.obj("Scanlines");
		// Both lambdas below capture x and keep counting it up. The rects get x = -7, -6, … at y
		// 4, and the safe-area objects continue from there at y 4.5. The order of these two fills
		// therefore decides every position.
		float x = -8;
		SceneParts.fill(level, name => SceneParts.rect(name, x += 1, 4));
		iPhoneXSafeArea safeArea = SceneParts.add<iPhoneXSafeArea>("iPhoneXSafeArea");
		SceneParts.fill(safeArea, name => SceneParts.obj(name, x += 1, 4.5f).transform);
		SceneParts.fill(SceneParts.add<PauseManager>("PauseManager"), name => SceneParts.canvas(name, false));

		GameObject shop = SceneParts.obj("IngameShop");
		shop.tag = "IngameShop";
		shop.AddComponent<Canvas>();
		shop.AddComponent<IngameShop>();
		// Each hero shop section is parented under the shop object.
		SceneParts.fill(shop.AddComponent<IngameShopLoader>(), name => {
			GameObject heroShop = SceneParts.obj(name);
			heroShop.transform.SetParent(shop.transform);
			return heroShop;
		});

		PopupMessage popup = SceneParts.add<PopupMessage>("PopupMessage");
		popup.popupCanvas = SceneParts.canvas("PopupCanvas", false);
		popup.popupText = SceneParts.add<Text>("PopupText");
		// A popup stays shown for 2 seconds.
		popup.showTime = 2f;
		SoulStrikePopupIcon icon = SceneParts.add<SoulStrikePopupIcon>("SoulStrikePopupIcon");
		// Each icon member gets a bare Sprite named after that member.
		SceneParts.fill(icon, name => new Sprite { name = name });
		icon.iconImage = SceneParts.add<Image>("PopupIcon");

		SceneParts.add<ScreenFade>("ScreenFade").gameObject.AddComponent<Animator>();
		SceneParts.add<AchievementManager>("AchievementManager");
		SceneParts.add<Tutorial>("Tutorial");
		SceneParts.add<EnemyCreator>("EnemyCreator");
		SceneParts.add<BossesManager>("BossesManager").ssDamage = 5;
		// The seller starts at (12, 2) and has a landing point at (6, 2), with a flight time of 1
		// second.
		Seller seller = SceneParts.add<Seller>("Seller", 12, 2);
		seller.landingPos = SceneParts.obj("SellerLanding", 6, 2).transform;
		seller.flyTime = 1f;
		SceneParts.add<Coronya>("Coronya", 0, 4).gameObject.AddComponent<Animator>();
		SceneParts.add<LevelUpBackground>("LevelUpBackground").gameObject.AddComponent<SpriteRenderer>();
		LvLManager lvl = SceneParts.add<LvLManager>("LvLManager");
		lvl.gameObject.AddComponent<Text>();
		lvl.LvlSlider = SceneParts.add<Slider>("LvlSlider");

		// Must follow the hero setup, because buildSoulStrike adds components to scene.hero.
		buildSoulStrike(scene, _hero);

		for (int i = 0; i < 5; i++) {
			// Enemies stand at x = -2, 0, 2, 4, 6 and y -2.5. Each has 3 life and gives 40 XP, so
			// all five give 200 XP together.
			Enemy enemy = SceneParts.add<Enemy>("Enemy" + i, -2 + 2 * i, -2.5f);
			enemy.life = 3;
			enemy.xp = 40;
			enemy.tag = "Enemy";
			enemy.gameObject.AddComponent<SpriteRenderer>();
			enemy.gameObject.AddComponent<BoxCollider2D>();
			scene.enemies.Add(enemy);
		}
		scene.boss = SceneParts.add<Boss>("Boss", 6, 2);
		// The boss carries the Enemy tag, the same as the small enemies.
		scene.boss.life = 20;
		scene.boss.tag = "Enemy";
		scene.boss.gameObject.AddComponent<SpriteRenderer>();
		scene.boss.gameObject.AddComponent<BoxCollider2D>();

		scene.button = SceneParts.add<SoulStrikeButton>("SoulStrikeButton");
		scene.arrow = Engine.Prefab("Arrow");
		scene.arrow.tag = "Arrow";
		scene.arrow.AddComponent<Arrow>();
		scene.arrow.AddComponent<BoxCollider2D>();
		return scene;
	}

	/// <summary>
	/// Adds the soul strike itself, the effects for each hero, the bar, the gem drops, the soul and
	/// projectile pools, the slayer's crosses and the soul catcher. It fills in bar and catcher on
	/// _scene.
	/// </summary>
	static void buildSoulStrike(GameScene _scene, int _hero) {
		SoulStrike strike = SceneParts.add<SoulStrike>("SoulStrike");
		// Immunity after the strike is 1.5, 2 or 2.5 seconds, depending on the hero field.
		strike.archerImmTimeAfter = 1.5f;
		strike.mageImmTimeAfter = 2f;
		strike.kinaImmTimeAfter = 2.5f;
		strike.soulStrikeReadyC = SceneParts.canvas("SoulStrikeReady", false);
		strike.soulSReadyImg = SceneParts.add<Image>("SoulStrikeReadyImg");
		strike.soulSReadyImg.gameObject.AddComponent<Animator>();
		strike.tapHerePos = SceneParts.rect("TapHere", -7, -4);
		strike.ovalPos = SceneParts.rect("Oval", 0, 0);
		strike.tutoHollow = SceneParts.obj("TutoHollow");
		strike.tutoCanvas = SceneParts.obj("TutoCanvas");
		// The tutorial canvas starts inactive.
		strike.tutoCanvas.SetActive(false);
		strike.slayerSSpos = SceneParts.obj("SlayerSSPos", 0, -1).transform;

		GameObject rain = prefab("ArrowRain", -15, 9);
		ArcherSSRain rainScript = rain.AddComponent<ArcherSSRain>();
		// The rain lasts 2, 2.5 or 3 seconds, depending on whether arrows, lances or forks fall.
		rainScript.arrowRainTimer = 2f;
		rainScript.lanceRainTimer = 2.5f;
		rainScript.forkRainTimer = 3f;
		strike.arrowRain = rain.transform;
		// The summons and the level 1 scimitar are prefab content that this code does not hold.
		strike.summonJaghon = prefab("SummonJaghon", 0, 0).transform;
		strike.summonGharia = prefab("SummonGharia", 0, 0).transform;
		strike.summonDeath = prefab("SummonDeath", 0, 0).transform;
		strike.scimitarSummon = prefab("Scimitar", 0, 0).transform;
		GameObject axe = prefab("Axe", 0, 4);
		axe.AddComponent<AxeSS>().attackTime = 1.5f;
		axe.AddComponent<BoxCollider2D>();
		strike.axeSummon = axe.transform;
		// The katana starts at the hero's position (-6, -3).
		GameObject katana = prefab("Katana", -6, -3);
		katana.AddComponent<KatanaSS>().attackTime = 1f;
		katana.AddComponent<BoxCollider2D>();
		strike.katanaSummon = katana.transform;

		SoulStrikeBar ssBar = SceneParts.add<SoulStrikeBar>("SoulStrikeBar");
		_scene.bar = SceneParts.add<Slider>("SSBarSlider");
		// The bar holds 3. Each gem below is given value 1.
		_scene.bar.maxValue = 3;
		ssBar.ssBar = _scene.bar;
		ssBar.ssBarCanvas = SceneParts.canvas("SSBarCanvas", true);
		ssBar.ssBarBackground = SceneParts.obj("SSBarBackground");
		ssBar.ssBarBackground.AddComponent<Animator>();
		ssBar.gemsDropPos = SceneParts.add<Image>("GemsDropPos", -6, 4);
		// Built with Engine.Prefab, so the pool object stays out of the scene.
		ArrowSoulStrikePool projectiles = Engine.Prefab("ArrowSoulStrikePool").AddComponent<ArrowSoulStrikePool>();
		projectiles.projectileObjArrow = prefab("RainArrow", 0, 0);
		projectiles.projectileObjLance = prefab("RainLance", 0, 0);
		projectiles.projectileObjFork = prefab("RainFork", 0, 0);
		foreach (GameObject projectile in new[] { projectiles.projectileObjArrow, projectiles.projectileObjLance, projectiles.projectileObjFork }) {
			projectile.AddComponent<Rigidbody2D>();
		}
		ssBar.projectilePool = projectiles.gameObject;
		// effectPool gives the summon attack pool its own KnightSSPool and its own effect prefab.
		ssBar.summonAttackPool = effectPool(Engine.Prefab("SummonAttackPool")).gameObject;

		SoulStrikeGems gems = SceneParts.add<SoulStrikeGems>("SoulStrikeGems");
		// Every kill may drop a gem (100 percent), with totalGems set to 5.
		gems.dropPercent = 100;
		gems.totalGems = 5;
		GameObject gem = prefab("SoulStrikeGem", 0, 0);
		gem.tag = "SoulStrikeGem";
		SoulStrikeGem gemScript = gem.AddComponent<SoulStrikeGem>();
		gemScript.dissapearTime = 6f;
		gemScript.value = 1;
		gemScript.hitSpr = new Sprite { name = "GemHit" };
		Animator gemAnim = gem.AddComponent<Animator>();
		// Registers animation events by clip, time and method. The break clip calls gotoSSBar at
		// 0.3 seconds, and the absorb clip calls giveGem at 0.2 seconds.
		gemAnim.AddEvent("SoulStrikeGemBreak", 0.3f, "gotoSSBar");
		gemAnim.AddEvent("SoulStrikeGemBallAbsorb", 0.2f, "giveGem");
		gem.AddComponent<BoxCollider2D>();
		gems.ssGem = gem;

		GameObject soul = prefab("Soul", 0, 0);
		soul.AddComponent<Soul>();
		soul.AddComponent<Rigidbody2D>();
		SceneParts.add<SoulDropPool>("SoulDropPool").soulObj = soul;

		SlayerSS slayerSS = SceneParts.add<SlayerSS>("SlayerSS");
		slayerSS.prefabL1 = cross("Cross1");
		slayerSS.prefabL2 = cross("Cross2");
		slayerSS.prefabL3 = cross("Cross3");
		// Only for the slayer: the hero gets Slayer, and a hidden figure becomes both
		// hero.ssTempHero and slayerSS.slayer.
		if (_hero == WarcherGame.SLAYER) {
			_scene.hero.gameObject.AddComponent<Slayer>();
			GameObject figure = _scene.hero.ssTempHero = SceneParts.obj("SlayerFigure");
			figure.AddComponent<SpriteRenderer>();
			figure.AddComponent<Animator>();
			slayerSS.slayer = figure.AddComponent<Slayer>();
			figure.SetActive(false);
		}

		// The catcher sits at (-6, 0). Each orb is placed at (-6, 0.5) and parented to the
		// catcher.
		SoulCatcher catcher = _scene.catcher = SceneParts.add<SoulCatcher>("SoulCatcher", -6, 0);
		SceneParts.fill(catcher, name => {
			GameObject orb = SceneParts.obj(name, -6, 0.5f);
			orb.AddComponent<SoulCatcherOrb>();
			orb.transform.SetParent(catcher.transform);
			return orb;
		});
		SceneParts.add<SoulCatcherManager>("SoulCatcherManager");
		// This KnightSSPool lives on a scene object, unlike the summon pool above, which is built
		// on a prefab.
		effectPool(SceneParts.obj("KnightSSPool"));
	}

	/// <summary>
	/// Each cross level gets the CrossSS tag, speed 3, no gravity and a box collider.
	/// </summary>
	static GameObject cross(string _name) {
		GameObject cross = prefab(_name, 0, 0);
		cross.tag = "CrossSS";
		cross.AddComponent<CrossSS>().speed = 3f;
		cross.AddComponent<Rigidbody2D>().gravityScale = 0;
		cross.AddComponent<BoxCollider2D>();
		return cross;
	}

	/// <summary>
	/// Each call creates a separate SummonAttackEffect prefab for the pool it makes.
	/// </summary>
	static KnightSSPool effectPool(GameObject _obj) {
		KnightSSPool pool = _obj.AddComponent<KnightSSPool>();
		pool.attackEffect = prefab("SummonAttackEffect", 0, 0);
		pool.attackEffect.AddComponent<SummonAttackEffect>();
		return pool;
	}

	// A prefab with a blank sprite.
	static GameObject prefab(string _name, float _x, float _y) {
		GameObject prefab = Engine.Prefab(_name);
		// The position is set before the SpriteRenderer is added.
		prefab.transform.position = new Vector3(_x, _y);
		prefab.AddComponent<SpriteRenderer>();
		return prefab;
	}
}

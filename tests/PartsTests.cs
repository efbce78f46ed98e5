/*
 * Builds the game scene for the archer in story mode and checks the small parts one at a time:
 * dropped souls and their pool, the soul catcher and its orbs, the level-up flash, the object
 * pools, a few movers, and the notification calls. Each test drives those parts directly and lets
 * the engine run short spans, so that their timed behaviour (coroutines, invokes, animation
 * events) shows up in positions, velocities and active flags.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PartsTests {

	static GameScene start() {
		GameScene scene = GameScene.Build(WarcherGame.ARCHER, WarcherGame.STORY_MODE);
		Engine.Step(1f / 60);
		return scene;
	}

	[Fact]
	public void DroppedSoulRisesAndSways() {
		start();
		SoulDropPool pool = SoulDropPool.soulDropPool;
		pool.dropSoul(new Vector2(1, 1));
		GameObject soul = pool.soulList.Find(obj => obj.activeSelf);
		Color color = soul.GetComponent<SpriteRenderer>().color;
		SoundEffects sounds = SoundEffects.Instance;
		// A soul's colour is chosen at random, and each colour has its own sound, so the colour
		// decides which sound has to be playing.
		AudioSource sound = color.Equals(Color.white) ? sounds.soulA : color.Equals(Color.cyan) ? sounds.soulB : color.Equals(Color.green) ? sounds.soulC : null;
		Assert.True(sound.isPlaying);
		HashSet<float> speeds = new HashSet<float>();
		for (int frame = 0; frame < 60; frame++) {
			Engine.Step(1f / 60);
			speeds.Add(soul.GetComponent<Rigidbody2D>().velocity.x);
		}
		// Over one second, the sideways speed takes exactly the two values 0.6 and -0.6, so the
		// soul sways, and it rises from y = 1 to above 1.5.
		Assert.Equal(new HashSet<float> { 0.6f, -0.6f }, speeds);
		Assert.True(soul.transform.position.y > 1.5f);
		soul.GetComponent<Soul>().deactivate();
		Assert.False(soul.activeSelf);
	}

	[Fact]
	public void SoulDropIsSkippedWithAllFifteenInUse() {
		start();
		// Sixteen drops with fifteen pooled souls: the last one finds no free soul and is skipped.
		for (int i = 0; i < 16; i++)
			SoulDropPool.soulDropPool.dropSoul(new Vector2(i, 0));
		Assert.Equal(15, SoulDropPool.soulDropPool.soulList.FindAll(obj => obj.activeSelf).Count);
		Assert.Null(SoulDropPool.soulDropPool.getPooledSoul());
	}

	[Fact]
	public void SoulCatcherShowsItsOrbsAndCountsSouls() {
		SoulCatcher catcher = start().catcher;
		// Shows the first n orbs in order; 0 hides them all.
		catcher.setToActiveOrbs(2);
		Assert.Equal(new[] { true, true, false }, new[] { catcher.orb1.activeSelf, catcher.orb2.activeSelf, catcher.orb3.activeSelf });
		catcher.setToActiveOrbs(0);
		Assert.False(catcher.orb1.activeSelf || catcher.orb2.activeSelf || catcher.orb3.activeSelf);
		catcher.activate();
		Assert.True(catcher.orb1.activeSelf && catcher.orb2.activeSelf && catcher.orb3.activeSelf);
		Engine.Run(0.5f);
		// After half a second, the catcher has spun one way and the third orb the other.
		Assert.True(catcher.transform.rotation.eulerAngles.z < -100);
		Assert.True(catcher.orb3.transform.rotation.eulerAngles.z > 100);
		catcher.deactivate();
		Assert.False(catcher.orb1.activeSelf || catcher.orb2.activeSelf || catcher.orb3.activeSelf);

		SoulCatcherManager manager = SoulCatcherManager.Instance;
		manager.enemySoulCatched();
		manager.enemySoulCatched();
		Assert.Equal(2, manager.getSoulCatched());
		manager.restartOrbs();
		Assert.Equal(3, manager.getActiveOrbs());
		// Four uses with three orbs stop at 0 rather than going below it.
		for (int i = 0; i < 4; i++)
			manager.useOrb();
		Assert.Equal(0, manager.getActiveOrbs());
	}

	[Fact]
	public void LevelUpFlashShowsBriefly() {
		start();
		SpriteRenderer flash = LevelUpBackground.lvlUpBack.GetComponent<SpriteRenderer>();
		Assert.False(flash.enabled);
		LevelUpBackground.lvlUpBack.activate();
		// The flash turns on within 0.1 seconds and is off again 0.05 seconds later.
		Engine.Run(0.1f);
		Assert.True(flash.enabled);
		Engine.Run(0.05f);
		Assert.False(flash.enabled);
	}

	[Fact]
	public void SmallPartsMove() {
		start();
		Levitate levitate = SceneParts.add<Levitate>("Levitate");
		levitate.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
		levitate.speedY = 1;
		levitate.levitateSpeed = 0.5f;
		GameObject lightning = SceneParts.obj("Lightning", 2, 0);
		lightning.AddComponent<LightningDrop>();
		// An event 0.5 seconds into the Strike animation calls KillOnAnimationEnd, which is why
		// the lightning is inactive 0.6 seconds after Strike plays.
		lightning.AddComponent<Animator>().AddEvent("Strike", 0.5f, "KillOnAnimationEnd");
		GameObject arrow = SceneParts.obj("ArrowFocus", 3, 3);
		arrow.AddComponent<Rigidbody2D>();
		arrow.AddComponent<ArrowFocus>();
		Canvas loading = SceneParts.add<Loading>("Loading").gameObject.AddComponent<Canvas>();
		loading.enabled = false;
		Engine.Run(0.2f);
		// The levitating object's vertical velocity flips between -1 and 1 over time.
		Assert.Equal(-1, levitate.GetComponent<Rigidbody2D>().velocity.y);
		Engine.Run(0.5f);
		Assert.Equal(1, levitate.GetComponent<Rigidbody2D>().velocity.y);
		// The lightning has moved from (2, 0) straight up to (2, 4.3).
		Assert.Equal(new Vector3(2, 4.3f), lightning.transform.position);
		lightning.GetComponent<Animator>().Play("Strike");
		Engine.Run(0.6f);
		Assert.False(lightning.activeSelf);
		ArrowFocus.arrFocus.setPosition();
		// setPosition puts the arrow at (-4, 5) and switches off its gravity.
		Assert.Equal(new Vector3(-4, 5), arrow.transform.position);
		Assert.Equal(0, arrow.GetComponent<Rigidbody2D>().gravityScale);
		Vector3 camera = Camera.main.transform.position;
		Loading.Instance.showLoading();
		Assert.True(loading.enabled);
		// Showing the loading screen enables its canvas and leaves the camera where it was.
		Assert.Equal(camera, Camera.main.transform.position);
	}

	[Fact]
	public void PoolsHandOutInactiveObjectsUntilAllAreInUse() {
		start();
		Engine.Step(1f / 60);
		KnightSSPool pool = KnightSSPool.ssKnightPool;
		for (int i = 0; i < 10; i++) {
			// Each call hands out an inactive effect, which the loop then switches on, so after
			// ten there are none left and the next call gives null.
			GameObject effect = pool.getPooledEffect();
			Assert.False(effect.activeSelf);
			effect.SetActive(true);
		}
		Assert.Null(pool.getPooledEffect());
		pool.effectList[3].GetComponent<SummonAttackEffect>().deactivate();
		// Switching one effect off makes that same object the next one handed out.
		Assert.Same(pool.effectList[3], pool.getPooledEffect());

		SoulStrikeBar.instance.increaseBar(3);
		Engine.Step(1f / 60);
		ArrowSoulStrikePool projectiles = ArrowSoulStrikePool.arrowssPool;
		// After the bar is raised and a frame passes, the arrow pool holds 500 projectiles, and
		// with all of them active it hands out none.
		Assert.Equal(500, projectiles.projectileeffectList.Count);
		projectiles.projectileeffectList.ForEach(obj => obj.SetActive(true));
		Assert.Null(projectiles.getPooledProjectile());
	}

	[Fact]
	public void NotificationsDoNothing() {
		// The notification calls do nothing: the lookup gives null and the other two return
		// without throwing.
		Assert.Null(iOSNotification.GetNotificationInfo("daily", "body"));
		iOSNotification.ClearNotification("daily");
		iOSNotification.RegisterLocalNotification("daily", 1, "Come back", default(SDNotification));
	}
}

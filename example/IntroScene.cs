/*
 * Builds the intro scene in code. It resets the engine, adds the data, localization and sound
 * managers, and configures one IntroManager. That means fade and blink times, Coronya and her
 * story and leave positions, the story and loading canvases, audio sources, the text members, an
 * image object for each phase member, and three magic door prefabs. Program steps frames until
 * IntroManager changes the scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The intro scene: Coronya, the story texts, the images of the five phases and the magic doors.
/// </summary>
public static class IntroScene {

	public static IntroManager Build() {
		// Clears objects and PlayerPrefs left by any earlier build.
		Engine.Reset();
		SceneParts.mainCamera();
		SceneParts.add<DataManager>("DataManager");
		SceneParts.add<LocalizationManager>("LocalizationManager");
		SceneParts.soundEffects();

		IntroManager intro = SceneParts.add<IntroManager>("IntroManager");
		intro.textFadeTime = 1f;
		intro.imgFadeTime = 1f;
		intro.blinkTime = 0.5f;
		intro.coronya = SceneParts.obj("Coronya", 0, 8);
		intro.coronya.AddComponent<SpriteRenderer>();
		intro.storyPos = SceneParts.obj("StoryPos", 0, 3).transform;
		intro.leavePos = SceneParts.obj("LeavePos", 0, 10).transform;
		intro.storyTextCanvas = SceneParts.canvas("StoryCanvas", true);
		// Alpha 0 hides the story text until it is faded in.
		intro.storyTextCanvas.gameObject.AddComponent<CanvasGroup>().alpha = 0;
		intro.music = SceneParts.add<AudioSource>("Music");
		intro.guiSound = SceneParts.add<AudioSource>("GuiSound");
		intro.loadingCanvas = SceneParts.canvas("LoadingCanvas", true);
		intro.scanlines = SceneParts.obj("Scanlines");
		// Every text member of IntroManager gets its own Text component.
		SceneParts.fill(intro, name => SceneParts.add<Text>(name));

		// Every phase image starts transparent; the fades send it OnColorUpdated.
		SceneParts.fill(intro, name => {
			GameObject image = SceneParts.obj(name);
			image.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
			image.AddComponent<IntroImage>();
			return image;
		});
		// The two armies face each other at x = -4 and 4, and the two heroes stand below them at y
		// -2.
		intro.fairyArmyObj.transform.position = new Vector3(-4, 0);
		intro.wizardArmyObj.transform.position = new Vector3(4, 0);
		// Gravity 0, so the engine's physics step leaves the armies where they are placed.
		intro.fairyArmyObj.AddComponent<Rigidbody2D>().gravityScale = 0;
		intro.wizardArmyObj.AddComponent<Rigidbody2D>().gravityScale = 0;
		intro.archerObj.transform.position = new Vector3(-4, -2);
		intro.kinaObj.transform.position = new Vector3(4, -2);

		// Each door is a separate prefab with its own Animator.
		intro.magicDoorArch = magicDoor();
		intro.magicDoorWiz = magicDoor();
		intro.magicDoorKina = magicDoor();
		return intro;
	}

	static Transform magicDoor() {
		GameObject door = Engine.Prefab("MagicDoor");
		door.AddComponent<SpriteRenderer>();
		door.AddComponent<MagicDoor>();
		// The MagicDoorClose clip calls doorClosed at 0.8 seconds.
		door.AddComponent<Animator>().AddEvent("MagicDoorClose", 0.8f, "doorClosed");
		return door.transform;
	}
}

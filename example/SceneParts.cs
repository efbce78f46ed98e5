using System.Reflection;
using UnityEngine;

/// <summary>
/// What a scene file holds, made in code: objects at a position, with their components.
/// </summary>
public static class SceneParts {

	public static GameObject obj(string _name, float _x = 0, float _y = 0) {
		GameObject obj = new GameObject(_name);
		obj.transform.position = new Vector3(_x, _y);
		return obj;
	}

	public static T add<T>(string _name, float _x = 0, float _y = 0) where T : Component, new() {
		return obj(_name, _x, _y).AddComponent<T>();
	}

	public static Canvas canvas(string _name, bool _enabled) {
		Canvas canvas = add<Canvas>(_name);
		canvas.enabled = _enabled;
		return canvas;
	}

	public static RectTransform rect(string _name, float _x, float _y) {
		RectTransform rect = new GameObject(_name).AddComponent<RectTransform>();
		rect.position = new Vector3(_x, _y);
		return rect;
	}

	// Every field of that type on the component gets an object of its own, named after the field.
	public static void fill<T>(object _component, System.Func<string, T> _make) {
		foreach (FieldInfo field in _component.GetType().GetFields()) {
			if (field.FieldType == typeof(T) && field.GetValue(_component) == null) {
				field.SetValue(_component, _make(field.Name));
			}
		}
	}

	public static void soundEffects() {
		fill(add<SoundEffects>("SoundEffects"), name => add<AudioSource>(name));
	}

	public static Camera mainCamera() {
		GameObject camera = obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<CameraShake>();
		return camera.AddComponent<Camera>();
	}
}

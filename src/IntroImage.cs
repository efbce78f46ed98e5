using UnityEngine;

/// <summary>
/// An intro image that IntroManager.fadeImg fades: the tween's value is its alpha.
/// </summary>
public class IntroImage : MonoBehaviour {

	void OnColorUpdated(float _alpha) {
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		Color color = sprite.color;
		color.a = _alpha;
		sprite.color = color;
	}
}

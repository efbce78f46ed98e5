// Stand-in for the Unity engine's built-in components (not the engine itself): camera, 2D physics,
// sprites, animation, sound, canvases and the scene manager, as plain state that Engine.cs drives.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 16f / 9;

		public static Camera main
		{
			get
			{
				GameObject obj = GameObject.FindWithTag("MainCamera");
				return obj == null ? null : obj.GetComponent<Camera>();
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Collider2D : Behaviour
	{
	}

	/// <summary>A box about the object's position.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
		internal bool visible;

		internal override Component clone()
		{
			SpriteRenderer clone = (SpriteRenderer)base.clone();
			clone.visible = false;
			return clone;
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>Stand-in only: the state last played.</summary>
		public string stateName;
		double playedAt;
		List<(string state, float time, string method)> events = new List<(string, float, string)>();
		List<int> fired = new List<int>();

		public void Play(string _state)
		{
			stateName = _state;
			playedAt = Time.now;
			fired = new List<int>();
		}

		/// <summary>Stand-in only: the clip's animation event, sent _time seconds after _state is played.</summary>
		public void AddEvent(string _state, float _time, string _method)
		{
			events.Add((_state, _time, _method));
		}

		internal void fireEvents()
		{
			for (int i = 0; i < events.Count; i++)
			{
				if (events[i].state == stateName && !fired.Contains(i) && Time.now - playedAt >= events[i].time)
				{
					fired.Add(i);
					gameObject.SendMessage(events[i].method);
				}
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class AsyncOperation
	{
		public bool isDone;
		internal string sceneName;
		internal int frame;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		internal static Scene activeScene;

		/// <summary>No scene content loads: the operation is done at the end of the next frame.</summary>
		public static AsyncOperation LoadSceneAsync(string _name)
		{
			AsyncOperation load = new AsyncOperation { sceneName = _name, frame = Engine.frameCount + 1 };
			Engine.loads.Add(load);
			return load;
		}

		public static Scene GetActiveScene()
		{
			return activeScene;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float minValue = 0;
		public float maxValue = 1;
		float current;

		public float value
		{
			get { return current; }
			set { current = System.Math.Clamp(value, minValue, maxValue); }
		}
	}
}

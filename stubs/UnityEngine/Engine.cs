// Stand-in for the Unity engine's player loop (not the engine itself). Only the example and the
// tests call Engine: they build a scene, then run frames as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int frameCount;

		/// <summary>A GameObject kept out of the scene, that Instantiate copies into it.</summary>
		public static GameObject Prefab(string _name)
		{
			return new GameObject(_name, false);
		}

		public static void Reset()
		{
			scene.Clear();
			pending.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			loads.Clear();
			overlaps.Clear();
			frameCount = 0;
			Time.now = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			PlayerPrefs.values.Clear();
			Input.released.Clear();
			Input.pending.Clear();
			Screen.width = 1920;
			Screen.height = 1080;
			SceneManager.activeScene = new Scene();
		}

		public static void Run(float _seconds)
		{
			for (int i = 0; i < Math.Round(_seconds * 60); i++)
				Step(1f / 60);
		}

		public static void Step(float _seconds)
		{
			frameCount++;
			Time.deltaTime = _seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.released = new HashSet<KeyCode>(Input.pending);
			Input.pending.Clear();

			foreach (MonoBehaviour behaviour in pending.ToArray())
			{
				if (behaviour.gameObject.inScene && behaviour.gameObject.activeInHierarchy && pending.Remove(behaviour))
					awaken(behaviour);
			}
			foreach (MonoBehaviour behaviour in running())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					call(behaviour, "Start", null);
				}
			}
			foreach (MonoBehaviour behaviour in running())
			{
				if (behaviour.started)
					call(behaviour, "Update", null);
			}
			physics();
			foreach (Invocation invocation in invokes.ToArray())
			{
				while (invokes.Contains(invocation) && invocation.due <= Time.now)
				{
					if (invocation.rate > 0)
						invocation.due += invocation.rate;
					else
						invokes.Remove(invocation);
					call(invocation.owner, invocation.method, null);
				}
			}
			foreach (Coroutine routine in coroutines.ToArray())
			{
				if (coroutines.Contains(routine) && frameCount >= routine.frame && Time.now >= routine.time && !advance(routine))
					coroutines.Remove(routine);
			}
			foreach (Animator animator in all<Animator>())
				animator.fireEvents();
			visibility();
			foreach (Object obj in destroyQueue.ToArray())
				destroy(obj);
			destroyQueue.Clear();
			foreach (AsyncOperation load in loads.ToArray())
			{
				if (frameCount >= load.frame)
				{
					load.isDone = true;
					SceneManager.activeScene = new Scene { name = load.sceneName };
					loads.Remove(load);
				}
			}
		}

		internal static void awaken(MonoBehaviour _behaviour)
		{
			_behaviour.awoken = true;
			call(_behaviour, "Awake", null);
			if (_behaviour.enabled && _behaviour.gameObject.activeInHierarchy)
				call(_behaviour, "OnEnable", null);
		}

		static List<MonoBehaviour> running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in all<MonoBehaviour>())
			{
				if (behaviour.awoken && behaviour.enabled)
					list.Add(behaviour);
			}
			return list;
		}

		// Every component of that type on an active object of the scene.
		internal static List<T> all<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject obj in scene.ToArray())
			{
				if (!obj.activeInHierarchy)
					continue;
				foreach (Component component in obj.components)
				{
					if (component is T match && !component.destroyed)
						list.Add(match);
				}
			}
			return list;
		}

		static void physics()
		{
			foreach (Rigidbody2D body in all<Rigidbody2D>())
			{
				// Bodies move only by velocity and gravity, and colliders never push them apart.
				// This is unlike Unity, where non-trigger colliders block each other.
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
			}
			List<BoxCollider2D> colliders = all<BoxCollider2D>().FindAll(collider => collider.enabled);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					BoxCollider2D a = colliders[i], b = colliders[j];
					Vector3 gap = a.transform.position - b.transform.position;
					if (Math.Abs(gap.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(gap.y) >= (a.size.y + b.size.y) / 2)
						continue;
					now.Add((a, b));
					if (overlaps.Contains((a, b)))
						continue;
					// Any two overlapping enabled BoxCollider2Ds get OnTriggerEnter2D, even if
					// neither is a trigger or has a Rigidbody2D. This is unlike Unity, which needs
					// both in the pair. The box test also ignores offset, rotation and scale, and
					// OnTriggerStay2D and OnTriggerExit2D are never sent.
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
					b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
			}
			overlaps = now;
		}

		static void visibility()
		{
			Camera camera = Camera.main;
			if (camera == null)
				return;
			Vector3 centre = camera.transform.position;
			float halfHeight = camera.orthographicSize, halfWidth = halfHeight * camera.aspect;
			foreach (GameObject obj in scene.ToArray())
			{
				SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
				if (renderer == null)
					continue;
				Vector3 pos = obj.transform.position;
				// Visibility uses the object's position alone, against the main camera's
				// rectangle. Unity instead uses the renderer's bounds and every camera.
				bool visible = renderer.enabled && obj.activeInHierarchy
					&& Math.Abs(pos.x - centre.x) <= halfWidth && Math.Abs(pos.y - centre.y) <= halfHeight;
				if (visible == renderer.visible)
					continue;
				renderer.visible = visible;
				if (obj.activeInHierarchy)
					obj.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}

		static void destroy(Object _obj)
		{
			if (_obj.destroyed)
				return;
			if (_obj is GameObject obj)
			{
				foreach (Component component in obj.components.ToArray())
					destroy(component);
				foreach (Transform child in obj.transform.children.ToArray())
					destroy(child.gameObject);
				obj.transform.SetParent(null);
				scene.Remove(obj);
			}
			else if (_obj is Component component)
			{
				if (component is MonoBehaviour behaviour)
				{
					if (behaviour.awoken)
						call(behaviour, "OnDestroy", null);
					pending.Remove(behaviour);
					invokes.RemoveAll(invocation => invocation.owner == behaviour);
					coroutines.RemoveAll(routine => routine.owner == behaviour);
				}
				if (!(component is Transform))
					component.gameObject.components.Remove(component);
			}
			_obj.destroyed = true;
		}

		internal static Coroutine startCoroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			Coroutine routine = new Coroutine { owner = _owner, routine = _routine };
			if (advance(routine))
				coroutines.Add(routine);
			return routine;
		}

		// Runs the body to its next yield; false once it has ended.
		static bool advance(Coroutine _routine)
		{
			if (!_routine.routine.MoveNext())
				return false;
			if (_routine.routine.Current is WaitForSeconds wait)
			{
				_routine.frame = 0;
				_routine.time = Time.now + wait.seconds;
			}
			else
			{
				// Any yield other than WaitForSeconds resumes next frame. Yielding a nested
				// coroutine therefore does not wait for it to finish, unlike in Unity.
				_routine.frame = frameCount + 1;
				_routine.time = 0;
			}
			return true;
		}

		// Calls a message by name, public or private, declared on the type or a base type.
		internal static object call(MonoBehaviour _target, string _method, object _value)
		{
			Type type = _target.GetType();
			if (!methods.TryGetValue((type, _method), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (candidate.Name == _method && candidate.GetParameters().Length <= 1)
							method = candidate;
					}
				}
				methods[(type, _method)] = method;
			}
			if (method == null)
				return null;
			try
			{
				return method.Invoke(_target, method.GetParameters().Length == 0 ? null : new[] { _value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}
	}
}

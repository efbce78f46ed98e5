// Stand-in for the Unity engine (not the engine itself): objects, components and their lifecycle,
// enough for the game's scripts to run as the engine runs them. Engine.cs holds the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object _obj)
		{
			return !ReferenceEquals(_obj, null) && !_obj.destroyed;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, (Vector3?)position, rotation);
		}

		static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = source.copy();
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			copy.wake();
			if (original is GameObject)
				return copy as T;
			return copy.components[source.components.IndexOf(original as Component)] as T;
		}

		public static void Destroy(Object _obj)
		{
			Engine.destroyQueue.Add(_obj);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string _name) : this(_name, true)
		{
		}

		internal GameObject(string _name, bool _inScene)
		{
			name = _name;
			inScene = _inScene;
			transform = AddComponent<Transform>();
			if (_inScene)
				Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			if (component is Transform newTransform && transform != null)
			{
				// A RectTransform takes the place of the plain Transform.
				newTransform.position = transform.position;
				components[0] = newTransform;
				transform = newTransform;
				return component;
			}
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				Engine.pending.Add(behaviour);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T match && !component.destroyed)
					return match;
			}
			return default(T);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool _value)
		{
			bool wasActive = activeInHierarchy;
			active = _value;
			if (wasActive != activeInHierarchy)
				activeChanged(_value);
		}

		void activeChanged(bool _active)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled)
				{
					if (!_active)
						Engine.coroutines.RemoveAll(routine => routine.owner == behaviour);
					Engine.call(behaviour, _active ? "OnEnable" : "OnDisable", null);
				}
			}
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.active)
					child.gameObject.activeChanged(_active);
			}
		}

		public void SendMessage(string _method)
		{
			SendMessage(_method, null);
		}

		public void SendMessage(string _method, object _value)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour behaviour)
					Engine.call(behaviour, _method, _value);
			}
		}

		public static GameObject FindWithTag(string _tag)
		{
			GameObject[] found = FindGameObjectsWithTag(_tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string _tag)
		{
			// A tag that no object carries gives an empty array here, and null from FindWithTag,
			// unlike Unity, which throws for a tag not defined in the project.
			return Engine.scene.FindAll(obj => obj.tag == _tag && obj.activeInHierarchy).ToArray();
		}

		internal GameObject copy()
		{
			GameObject copy = new GameObject(name + "(Clone)", true);
			copy.tag = tag;
			copy.active = active;
			copy.components.Clear();
			foreach (Component component in components)
			{
				Component clone = component.clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform = (Transform)copy.components[0];
			foreach (Transform child in transform.children)
			{
				child.gameObject.copy().transform.SetParent(copy.transform);
			}
			return copy;
		}

		// Instantiate wakes its copy at once, children too, where they are active.
		internal void wake()
		{
			foreach (Component component in components)
			{
				if (component is MonoBehaviour behaviour)
				{
					if (activeInHierarchy)
						Engine.awaken(behaviour);
					else
						Engine.pending.Add(behaviour);
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.wake();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component clone()
		{
			// MemberwiseClone copies fields shallowly, so a field that points at another object in
			// the copied hierarchy still points at the original, unlike Unity's Instantiate, which
			// points such references at the matching clones.
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal override Component clone()
		{
			MonoBehaviour clone = (MonoBehaviour)base.clone();
			clone.awoken = false;
			clone.started = false;
			return clone;
		}

		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			return Engine.startCoroutine(this, _routine);
		}

		public Coroutine StartCoroutine(string _methodName)
		{
			return StartCoroutine((IEnumerator)Engine.call(this, _methodName, null));
		}

		public void Invoke(string _methodName, float _time)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = _methodName, due = Time.now + _time });
		}

		public void InvokeRepeating(string _methodName, float _time, float _repeatRate)
		{
			if (_repeatRate <= 0)
				throw new ArgumentException("InvokeRepeating needs a repeat rate above 0.");
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = _methodName, due = Time.now + _time, rate = _repeatRate });
		}

		public void CancelInvoke(string _methodName)
		{
			Engine.invokes.RemoveAll(invocation => invocation.owner == this && invocation.method == _methodName);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double time;
	}

	public class Transform : Component
	{
		/// <summary>
		/// Each Transform keeps its own world position with no tie to its parent, so moving a
		/// parent leaves its children where they are, unlike Unity, where children follow their
		/// parent.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();

		internal override Component clone()
		{
			Transform clone = (Transform)base.clone();
			clone.parent = null;
			clone.children = new List<Transform>();
			return clone;
		}

		public void SetParent(Transform _parent)
		{
			if (parent != null)
				parent.children.Remove(this);
			parent = _parent;
			if (_parent != null)
				_parent.children.Add(this);
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int _index)
		{
			return children[_index];
		}

		public void Rotate(float _x, float _y, float _z)
		{
			rotation.eulerAngles += new Vector3(_x, _y, _z);
		}

		public void Translate(float _x, float _y, float _z)
		{
			position += new Vector3(_x, _y, _z);
		}
	}

	public class RectTransform : Transform
	{
	}
}

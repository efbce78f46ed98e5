// Small working replacement for the iTween tween library: a component that a call adds to the tweened
// object and that does the tween in its Update, linearly, with Time.deltaTime.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	bool isMove;
	Hashtable args;
	float time = 1, delay, elapsed;
	bool begun, done;
	Vector3 startPos, endPos;
	float from, to;

	public static Hashtable Hash(params object[] _args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < _args.Length; i += 2)
			table[_args[i]] = _args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject _target, Vector3 _position, float _time)
	{
		MoveTo(_target, Hash("position", _position, "time", _time));
	}

	public static void MoveTo(GameObject _target, Hashtable _args)
	{
		launch(_target, true, _args);
	}

	public static void ValueTo(GameObject _target, Hashtable _args)
	{
		launch(_target, false, _args);
	}

	public static void Stop(GameObject _target)
	{
		foreach (Component component in _target.components.ToArray())
		{
			if (component is iTween tween)
				tween.remove();
		}
	}

	static void launch(GameObject _target, bool _isMove, Hashtable _args)
	{
		foreach (Component component in _target.components.ToArray())
		{
			if (component is iTween running && running.isMove == _isMove)
				running.remove();
		}
		iTween tween = _target.AddComponent<iTween>();
		tween.isMove = _isMove;
		tween.args = _args;
		if (_args.ContainsKey("time"))
			tween.time = System.Convert.ToSingle(_args["time"]);
		if (_args.ContainsKey("delay"))
			tween.delay = System.Convert.ToSingle(_args["delay"]);
		if (_isMove)
		{
			object position = _args["position"];
			tween.endPos = position is Transform transform ? transform.position : (Vector3)position;
		}
		else
		{
			tween.from = System.Convert.ToSingle(_args["from"]);
			tween.to = System.Convert.ToSingle(_args["to"]);
		}
	}

	void remove()
	{
		done = true;
		Destroy(this);
	}

	void Update()
	{
		if (done)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!begun)
		{
			begun = true;
			startPos = transform.position;
		}
		// Progress is always linear and any easetype argument is ignored, unlike iTween, whose
		// default ease is easeOutExpo.
		float t = time > 0 ? (elapsed - delay) / time : 1;
		if (isMove)
			transform.position = startPos + (endPos - startPos) * Mathf.Lerp(0, 1, t);
		else
			send("onupdate", Mathf.Lerp(from, to, t));
		if (t >= 1)
		{
			send("oncomplete", null);
			remove();
		}
	}

	// Sends the callback named under _key to its target, the tweened object when none is given.
	void send(string _key, object _value)
	{
		if (!args.ContainsKey(_key))
			return;
		GameObject target = (args[_key + "target"] as GameObject) ?? gameObject;
		target.SendMessage((string)args[_key], _value);
	}
}

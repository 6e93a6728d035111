// Replacement for iTween: each call adds a tween component to the target that waits its delay, moves or scales
// it over its time in game time, then sends its oncomplete message. Written from the game's calls; easing is
// linear and other keys are ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static List<iTween> tweens = new List<iTween>();
	bool scale;
	Vector3 from, to;
	Hashtable args;
	float delay, time, elapsed;
	bool begun;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, false, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, true, args); }

	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		Vector3 back = target.transform.position;
		target.transform.position = position;
		Add(target, false, Hash("x", back.x, "y", back.y, "z", back.z, "time", time));
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 back = target.transform.localScale;
		target.transform.localScale = scale;
		Add(target, true, Hash("x", back.x, "y", back.y, "z", back.z, "time", time));
	}

	public static void StopByName(string name)
	{
		foreach (iTween tween in tweens.ToArray())
			if (tween == null) tweens.Remove(tween);
			else if (name.Equals(tween.args["name"])) tween.Stop();
	}

	static void Add(GameObject target, bool scale, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.args = args;
		tween.delay = Number(args, "delay", 0);
		tween.time = Number(args, "time", 1);
		tweens.Add(tween);
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Value
	{
		get { return scale ? transform.localScale : transform.position; }
		set { if (scale) transform.localScale = value; else transform.position = value; }
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay - 0.0001f) return;
		if (!begun)
		{
			begun = true;
			from = Value;
			to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
		}
		float t = time <= 0 ? 1 : (elapsed - delay) / time;
		Value = Vector3.Lerp(from, to, t);
		if (t < 1 - 0.0001f) return;
		Stop();
		if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
	}

	void Stop()
	{
		tweens.Remove(this);
		Destroy(this);
	}
}

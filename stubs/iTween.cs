// Stand-in for the iTween tween library: MoveTo and ScaleAdd tween in a component they add to the
// object, linearly whatever the ease type, in scaled time; a pingPong loop goes back and forth for ever.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInQuad }
	public enum LoopType { pingPong }

	Vector3 from, to;
	float time, delay, elapsed;
	bool scale, pingPong;

	/// <summary>
	/// Pairs of name and value; names match without regard to case.
	/// </summary>
	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Vector3 start = target.transform.position;
		Tween (target, args, false, start, new Vector3 (Number (args, "x", start.x), Number (args, "y", start.y), start.z));
	}

	public static void ScaleAdd (GameObject target, Hashtable args) {
		Vector3 start = target.transform.localScale;
		Tween (target, args, true, start, start + new Vector3 (Number (args, "x", 0), Number (args, "y", 0), Number (args, "z", 0)));
	}

	static void Tween (GameObject target, Hashtable args, bool scale, Vector3 from, Vector3 to) {
		iTween tween = target.AddComponent<iTween> ();
		tween.scale = scale;
		tween.from = from;
		tween.to = to;
		tween.time = Number (args, "time", 1);
		tween.delay = Number (args, "delay", 0);
		tween.pingPong = "" + args ["loopType"] == "" + LoopType.pingPong;
	}

	static float Number (Hashtable args, string name, float fallback) {
		return args [name] == null ? fallback : Convert.ToSingle (args [name], CultureInfo.InvariantCulture);
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = time > 0 ? (elapsed - delay) / time : 1;
		if (t < 0) {
			return;
		}
		if (pingPong) {
			t %= 2;
			t = t > 1 ? 2 - t : t;
		} else if (t >= 1) {
			t = 1;
			enabled = false;
		}
		Vector3 value = from + (to - from) * t;
		if (scale) {
			transform.localScale = value;
		} else {
			transform.position = value;
		}
	}
}

// Stand-in for the iTween tween plug-in: MoveTo and ScaleTo add an iTween component that moves or
// scales its object in a straight line over time and removes itself at the end. Only what the
// game's scripts call.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool scaling, local, begun;
	Hashtable args;
	float time, delay, elapsed;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	// x, y, z: the target (world, or local when isLocal is true); time (1 s), delay (0 s).
	public static void MoveTo (GameObject target, Hashtable args) => Launch (target, args, false);

	// x, y, z: the target local scale.
	public static void ScaleTo (GameObject target, Hashtable args) => Launch (target, args, true);

	static void Launch (GameObject target, Hashtable args, bool scaling)
	{
		// A new tween of the same kind stops the earlier one on that object.
		foreach (Component c in target.components.ToArray ()) {
			if (c is iTween earlier && earlier.scaling == scaling) {
				Engine.Kill (earlier);
			}
		}
		iTween tween = target.AddComponent<iTween> ();
		tween.scaling = scaling;
		tween.args = args;
		tween.local = args ["isLocal"] is true;
		tween.time = Number (args, "time", 1f);
		tween.delay = Number (args, "delay", 0f);
	}

	static float Number (Hashtable args, string key, float otherwise) => args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise;

	Vector3 Value {
		get => scaling ? transform.localScale : local ? transform.localPosition : transform.position;
		set {
			if (scaling) {
				transform.localScale = value;
			} else if (local) {
				transform.localPosition = value;
			} else {
				transform.position = value;
			}
		}
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) {
			return;
		}
		if (!begun) {
			begun = true;
			from = Value;
			to = new Vector3 (Number (args, "x", from.x), Number (args, "y", from.y), Number (args, "z", from.z));
		}
		float factor = time > 0f ? Math.Min (1f, (elapsed - delay) / time) : 1f;
		Value = Vector3.Lerp (from, to, factor);
		if (factor >= 1f) {
			Destroy (this);
		}
	}
}

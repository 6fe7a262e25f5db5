// Small working stand-in for iTween, the third-party tweening asset, written from the calls in
// Buttons: ScaleTo tweens localScale x and y (z kept) with an elastic ease-out, driven by the frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeOutElastic }

	Vector3 from;
	Vector3 to;
	float duration;
	float elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>A new ScaleTo on the same object takes over from the running one.</summary>
	public static void ScaleTo(GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = new Vector3((float) args["x"], (float) args["y"], tween.from.z);
		tween.duration = (float) args["time"];
		tween.elapsed = 0f;
	}

	void Update() {
		if (elapsed > duration)
			return;
		elapsed += Time.deltaTime;
		double p = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
		float t = p >= 1 ? 1f : (float) (Math.Pow(2, -10 * p) * Math.Sin((10 * p - 0.75) * 2 * Math.PI / 3) + 1);
		transform.localScale = new Vector3(from.x * (1 - t) + to.x * t, from.y * (1 - t) + to.y * t, from.z);
	}
}

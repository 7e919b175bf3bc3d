// A replacement for LeanTween's value tween: moved linearly, handed to onUpdate each frame, last at its end.
using System;
using UnityEngine;

public class LeanTween {
	public static LTDescr value (GameObject gameObject, float from, float to, float time) {
		LTDescr tween = gameObject.AddComponent<LTDescr> ();
		(tween.from, tween.to, tween.start, tween.time) = (from, to, Time.time, time);
		return tween;
	}
}

public class LTDescr : MonoBehaviour {
	internal float from, to, start, time;
	Action<float> onUpdate;

	public LTDescr setOnUpdate (Action<float> onUpdate) {
		this.onUpdate = onUpdate;
		return this;
	}

	void Update () {
		float done = (Time.time - start) / time;
		enabled = done < 1;
		onUpdate (enabled ? from + (to - from) * done : to);
	}
}

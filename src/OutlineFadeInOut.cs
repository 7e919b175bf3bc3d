/*
 * Pulses a UI Outline's alpha from 0 up to 1 and back down, each leg tweened over FadeSpeed
 * seconds. After each tween the coroutine waits the same time, then starts itself again, looping
 * until the object is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OutlineFadeInOut : MonoBehaviour {
	public Outline FadeOutline;
	public float FadeSpeed = 1f;

	void Start () {
		if(FadeOutline == null) {
			FadeOutline = GetComponent<Outline> ();
		}

		StartCoroutine(FadeOutlineInOut());
	}

	IEnumerator FadeOutlineInOut() {
		// fade in
		LeanTween.value (gameObject, 0f, 1f, FadeSpeed).setOnUpdate ((float val) =>
			{
				Color col = FadeOutline.effectColor;
			col.a = val;
			FadeOutline.effectColor = col;
			});

		yield return new WaitForSeconds (FadeSpeed);

		// fade out
		LeanTween.value (gameObject, 1f, 0f, FadeSpeed).setOnUpdate ((float val) =>
			{
				Color col = FadeOutline.effectColor;
			col.a = val;
			FadeOutline.effectColor = col;
			});

		yield return new WaitForSeconds (FadeSpeed);

		StartCoroutine(FadeOutlineInOut());
	}

	void OnDestroy() {
		StopAllCoroutines ();
	}
}

/*
 * Whenever the object is enabled, it is set to startScale and then pops in from zero with an
 * overshoot after delay seconds.
 */
using UnityEngine;

public class scr_scaleOnEnable : MonoBehaviour {

	public float delay = 0.5f;

	public Vector3 startScale = Vector3.one;

	void OnEnable () {

		transform.localScale = startScale;

		iTween.ScaleFrom(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", delay, "easetype", iTween.EaseType.easeOutBack));

	}

}

/*
 * Serializable settings for one reaction to a toggle press: the target object, the position and
 * rotation to reach, optional tween timing, and the buttons to enable or disable.
 */
using UnityEngine;

[System.Serializable]
public struct ButtonAction {

	public GameObject gameObject;
	
	public Vector3 moveTo;
	public Vector3 rotateTo;
	public Vector3 scaleTo;

	public bool tween;

	public bool move;
	public bool rotate;
	public bool scale;
	
	public float tweenTime;
	public float tweenDelay;

	public scr_button[] enableButtons;
	public scr_button[] disableButtons;
	
}

/*
 * Turns a scr_button into a two-state toggle that runs the on list and the off list of
 * ButtonAction in turn. A press hides the icon, shrinks the button to zero scale, runs the current
 * list and flips the state. FinishedExecuting is invoked after the longest tween time plus delay,
 * or after 0.5 s when there is none. It restores the icon and, unless scr_buttonHandler reports
 * itself disabled, scales the button back in and re-enables it. An optional reset button stops all
 * tweens and makes the next press run the on list again.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(scr_button))]
public class scr_moveGameObjectButtonToggle : MonoBehaviour {

	public scr_ButtonCanvasEffect resetButton;
	
	private scr_button button;
	/// <summary>
	/// False means the next press runs triggerOnActions; it flips after every accepted press.
	/// </summary>
	private bool isToggledOff;
	/// <summary>
	/// True from a press until FinishedExecuting runs, so presses in that span are ignored.
	/// </summary>
	private bool isExecuting;
	private SpriteRenderer buttonIcon;

	private Vector3 orgPosition;
	
	public ButtonAction[] triggerOnActions = new ButtonAction[0];
	public ButtonAction[] triggerOffActions = new ButtonAction[0];

	void Start() {
		button = GetComponent<scr_button>();
		button.SetScaleUpAgain(false);
		button.ButtonPressedEvent+= ButtonPressed;

		buttonIcon = GetComponentInChildren<SpriteRenderer>();

		if(resetButton != null) {
			resetButton.OnButtonPressed += ResetButtonPressed;
		}

	}

	void ResetButtonPressed() {
		ToggleManuallyOff();
	}

	
	private void ButtonPressed(scr_button source, float timeHeld) {
		
		if(isExecuting) return;

		isExecuting = true;

		button.enabled = false;

		buttonIcon.enabled = false;

		// Zero scale hides the button while the actions play; FinishedExecuting tweens it back to
		// Vector3.one.
		transform.localScale = Vector3.zero;
		
		if(!isToggledOff) {
			ExecuteOnActions();
		} else {
			ExecuteOffActions();
		}
		
		isToggledOff = !isToggledOff;
		
	}

	/// <summary>
	/// Only stops tweens and resets the state; a pending FinishedExecuting invoke still runs and
	/// clears isExecuting.
	/// </summary>
	public void ToggleManuallyOff() {
		StopAllTweens();
		isToggledOff = false;
	}
	
	private void ExecuteOnActions() {
		
		float longestTime = 0;
		
		for(int i = 0; i < triggerOnActions.Length; i++) {
			
			ButtonAction action = triggerOnActions[i];
			
			if(action.gameObject == null) continue;
			
			if(action.tween) {
				
				if(action.move) {
					iTween.MoveTo(action.gameObject, iTween.Hash("position", action.moveTo, "time", action.tweenTime, "delay", action.tweenDelay, "easetype", iTween.EaseType.easeInSine));
				}
				
				if(action.rotate) {
					iTween.RotateTo(action.gameObject, iTween.Hash("rotation", action.rotateTo, "time", action.tweenTime, "delay", action.tweenDelay, "easetype", iTween.EaseType.easeInSine));
				}
				
				// Example: one action with time 1 and delay 0.5 and another with time 2 and delay
				// 0 give longestTime 2.
				if(longestTime < action.tweenTime + action.tweenDelay) {
					longestTime = action.tweenTime + action.tweenDelay;
				}
				
			} else {
				// Without a tween only the position is set, at once; rotateTo is not applied and
				// the action adds nothing to longestTime.
				action.gameObject.transform.position = action.moveTo;
			}
			
			// Button lists apply to every action that has a gameObject, tweened or not.
			for(int b = 0; b < triggerOnActions[i].enableButtons.Length; b++) {
				
				scr_button toEnable = triggerOnActions[i].enableButtons[b];
				
				toEnable.SetDisabled(false);
				
			}
			
			for(int b = 0; b < triggerOnActions[i].disableButtons.Length; b++) {
				
				scr_button toDisable = triggerOnActions[i].disableButtons[b];
				
				toDisable.SetDisabled(true);
				
			}
			
		}
		
		// No tweened action, or only zero time and zero delay, still waits 0.5 s before the button
		// returns.
		if(longestTime == 0) {
			
			longestTime = 0.5f;
			
		}
		
		Invoke("FinishedExecuting", longestTime);
		
	}
	
	/// <summary>
	/// Same steps as ExecuteOnActions, over triggerOffActions.
	/// </summary>
	private void ExecuteOffActions() {
		
		float longestTime = 0;
		
		for(int i = 0; i < triggerOffActions.Length; i++) {
			
			ButtonAction action = triggerOffActions[i];
			
			if(action.gameObject == null) continue;
			
			if(action.tween) {

				if(action.move) {
					iTween.MoveTo(action.gameObject, iTween.Hash("position", action.moveTo, "time", action.tweenTime, "delay", action.tweenDelay, "easetype", iTween.EaseType.easeInSine));
				}
				
				if(action.rotate) {
					iTween.RotateTo(action.gameObject, iTween.Hash("rotation", action.rotateTo, "time", action.tweenTime, "delay", action.tweenDelay, "easetype", iTween.EaseType.easeInSine));
				}
				
				if(longestTime < action.tweenTime + action.tweenDelay) {
					longestTime = action.tweenTime + action.tweenDelay;
				}
				
			} else {
				action.gameObject.transform.position = action.moveTo;
			}
			
			for(int b = 0; b < triggerOffActions[i].enableButtons.Length; b++) {
				
				scr_button toEnable = triggerOffActions[i].enableButtons[b];
				
				toEnable.SetDisabled(false);
				
			}
			
			for(int b = 0; b < triggerOffActions[i].disableButtons.Length; b++) {
				
				scr_button toDisable = triggerOffActions[i].disableButtons[b];
				
				toDisable.SetDisabled(true);
				
			}
			
		}
		
		if(longestTime == 0) {
			
			longestTime = 0.5f;
			
		}
		
		Invoke("FinishedExecuting", longestTime);

	}
	
	private void FinishedExecuting() {
		
		// In this branch the icon returns, but the button stays at zero scale and its scr_button
		// component stays disabled.
		if(scr_buttonHandler.Instance.IsDisabled()) {
			
			buttonIcon.enabled = true;
			
			isExecuting = false;
			
		} else {
			
			transform.localScale = Vector3.zero;
			
			buttonIcon.enabled = true;
			
			iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f));
			
			button.enabled = true;
			
			isExecuting = false;
			
		}
		
	}
	
	/// <summary>
	/// Stops tweens on the targets of both lists, whichever list started them.
	/// </summary>
	private void StopAllTweens() {
		
		for(int i = 0; i < triggerOffActions.Length; i++) {
			
			iTween.Stop(triggerOffActions[i].gameObject);
			
		}
		
		for(int i = 0; i < triggerOnActions.Length; i++) {
			
			iTween.Stop(triggerOnActions[i].gameObject);
			
		}
		
	}
		
}

/*
 * On each press of the scr_button, runs every ButtonAction in turn. Each action moves its
 * gameObject to moveTo, tweened or at once, then turns its enableButtons on and its disableButtons
 * off through SetDisabled.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(scr_button))]
class scr_moveGameObjectButton : MonoBehaviour
{
	scr_button button;

	public ButtonAction[] triggerActions = new ButtonAction[0];

	void Start()
	{
		button = GetComponent<scr_button>();
		button.ButtonPressedEvent += ButtonPressed;
	}

	void ButtonPressed(scr_button source, float timeHeld)
	{
		print("pressed");
		ExecuteActions();
	}

	void ExecuteActions()
	{
		for (int i = 0; i < triggerActions.Length; i++) {
			
			var action = triggerActions[i];
			// An action without a gameObject is skipped whole, including its button lists.
			if (action.gameObject == null)
				continue;

			if (action.tween) {
				iTween.MoveTo(action.gameObject, iTween.Hash("position", action.moveTo, "time", action.tweenTime, "delay", action.tweenDelay, "easetype", iTween.EaseType.easeInSine));
			} else {
				action.gameObject.transform.position = action.moveTo;
			}
			
			for (int j = 0; j < triggerActions[i].enableButtons.Length; j++) {
				var toEnable = triggerActions[i].enableButtons[j];
				toEnable.SetDisabled(false);
			}
			
			// Runs after enabling, so a button listed in both lists ends up disabled.
			for (int j = 0; j < triggerActions[i].disableButtons.Length; j++) {
				var toDisable = triggerActions[i].disableButtons[j];
				toDisable.SetDisabled(true);
			}
		}
	}
}

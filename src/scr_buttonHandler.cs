/*
 * Coordinates the menu through one shared instance. It freezes and unfreezes freezerButtons, and
 * it creates the cancel button and the name label under uiCamera on demand. An scr_animationButton
 * press calls DisableAllButtons, ShowCancelAnimationButton and ShowUIName. Pressing the cancel
 * button runs CancelAnimationPressed, which removes the button, cancels every animation button,
 * shows backButton and raises OnCancelPressed. buttonsDisabled makes freezing and unfreezing
 * idempotent, and the current* fields hold at most one cancel button, label and background.
 */
using System.Collections.Generic;
using UnityEngine;

public class scr_buttonHandler : MonoBehaviour 
{

	public static scr_buttonHandler Instance {
		get {
			return instance;
		}
	}

	private static scr_buttonHandler instance = null;

	public scr_button cancelAnimationButton;
	public Camera uiCamera;

	public SpriteRenderer spriteObject;
	public SpriteRenderer bgObject;
	
	public scr_button[] freezerButtons;
	public GameObject backButton;
	List<scr_animationButton> animationButtons;
	
	scr_button currentCancelBtn = null;
	SpriteRenderer currentUIName = null;
	SpriteRenderer currentUINameBG = null;
	
	bool buttonsDisabled = false;
    
    public event System.Action OnCancelPressed;

	void Awake () 
	{
		// Set in Awake, which runs before every Start, so other objects can read Instance in theirs.
		instance = this;

		// Only freezerButtons that carry an scr_animationButton can later be cancelled by
		// StopAllActiveAnimations.
		animationButtons = new List<scr_animationButton>();
		for (int i = 0; i < freezerButtons.Length; i++) {
			
			var animationButton = freezerButtons[i].GetComponent<scr_animationButton>();
			if (animationButton != null) {
				animationButtons.Add(animationButton);
			}
		}
	}
	
	public void DisableAllButtons()
	{
		if (buttonsDisabled)
			return;

		buttonsDisabled = true;

		for (int i = 0; i < freezerButtons.Length; i++) {
			// Buttons turned off through SetDisabled are inactive and are skipped, so unfreezing
			// does not bring them back.
			if (freezerButtons[i].IsDisabled())
				continue;

			// Disabling the component stops its Update, so a frozen button ignores clicks while it
			// shrinks to zero over 0.3 s.
			freezerButtons[i].enabled = false;
			iTween.ScaleTo(freezerButtons[i].gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f ));
		}
	}

	public void EnableAllButtons()
	{
		if (!buttonsDisabled)
			return;
			
		buttonsDisabled = false;

		for (int i = 0; i < freezerButtons.Length; i++) {
			if (freezerButtons[i].IsDisabled())
				continue;

			freezerButtons[i].enabled = true;
			// Scales back to (1, 1, 1), whatever scale the button had before it was frozen.
			iTween.ScaleTo(freezerButtons[i].gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f ));
		}
	}

	public void StopAllActiveAnimations()
	{
		for (int i = 0; i < animationButtons.Count; i++) 
		{
			animationButtons[i].CancelAnimation();
		}
	}

	public void ShowUIName(Sprite sprite)
	{
		// A label that is already showing is destroyed at once instead of sliding out.
		if (currentUIName != null) {
			Destroy(currentUIName.gameObject);
			currentUIName = null;
		}

		var pos = uiCamera.ViewportToWorldPoint(new Vector3(0.5f, 1, 0));
		currentUIName = Instantiate(spriteObject, pos, new Quaternion());
		currentUIName.sprite = sprite;
		currentUIName.transform.parent = uiCamera.transform;
		
		// The background is made only if none is showing, so a second name reuses it without
		// sliding it in again.
		if (currentUINameBG == null)
		{
			currentUINameBG = Instantiate(bgObject, pos, new Quaternion());
			currentUINameBG.transform.parent = uiCamera.transform;
			
			var bgPosition = currentUINameBG.transform.localPosition;
			currentUINameBG.transform.localPosition = new Vector3(bgPosition.x, bgPosition.y - 0.5f, 1.1f);
			
			// Slides in from above. If the viewport top sits at local y = Y, the background rests
			// at Y - 0.5 and starts at Y + 1.
			iTween.MoveFrom(currentUINameBG.gameObject, iTween.Hash("y", bgPosition.y + 1, "time", 0.5f, "islocal", true));
		}

		var namePosition = currentUIName.transform.localPosition;
		// z 1 puts the label nearer the camera than the background at 1.1.
		currentUIName.transform.localPosition = new Vector3(namePosition.x, namePosition.y - 0.5f, 1);
		
		iTween.MoveFrom(currentUIName.gameObject, iTween.Hash("y", namePosition.y + 1, "time", 0.5f, "islocal", true) );
	}

	/// <summary>
	/// The label and background are destroyed 0.31 s later, just after the 0.3 s slide-out. The
	/// fields are cleared at once, so a name shown meanwhile gets a new background.
	/// </summary>
	public void HideUIName()
	{
		if (currentUIName == null) {
			return;
		}

		var namePosition = currentUIName.transform.localPosition;
		iTween.MoveTo(currentUIName.gameObject, iTween.Hash("y", namePosition.y + 1.3f, "time", 0.3f, "islocal", true) );
		Destroy(currentUIName.gameObject, 0.31f);
		currentUIName = null;
		
		// The background moves to the label's y + 1.3, not its own.
		iTween.MoveTo(currentUINameBG.gameObject, iTween.Hash("y", namePosition.y + 1.3f, "time", 0.3f, "islocal", true) );
		Destroy(currentUINameBG.gameObject, 0.31f);
		currentUINameBG = null;
	}

	public void ChangeUIName(Sprite sprite)
	{
		// Needs a label from ShowUIName that is still showing. It swaps the sprite and replays the
		// slide-in.
		currentUIName.sprite = sprite;
		
		var namePosition = currentUIName.transform.localPosition;
		iTween.MoveFrom(currentUIName.gameObject, iTween.Hash("y", namePosition.y + 1, "time", 0.5f, "islocal", true) );
	}

	public void ShowCancelAnimationButton()
	{
		if (currentCancelBtn != null) {
			return;
		}

		var pos = uiCamera.ViewportToWorldPoint(new Vector3(0, 1, 0));
		currentCancelBtn = Instantiate(cancelAnimationButton, pos, new Quaternion());
		currentCancelBtn.transform.parent = uiCamera.transform;

		var defaultPosition = currentCancelBtn.transform.localPosition;
		currentCancelBtn.transform.localPosition = new Vector3(defaultPosition.x + 0.5f, defaultPosition.y - 0.5f, 1);
		currentCancelBtn.transform.localEulerAngles = Vector3.zero;
		// Set right after Instantiate and before the copy's Start runs, so Start keeps uiCamera
		// instead of falling back to Camera.main.
		currentCancelBtn.viewCamera = uiCamera;

		currentCancelBtn.ButtonPressedEvent += CancelAnimationPressed;
	}
	
	void CancelAnimationPressed(scr_button source, float timeHeld)
	{
		RemoveCancelAnimation();
		StopAllActiveAnimations();
		
		if (backButton != null)
		{
			backButton.gameObject.SetActive(true);
		}

        if (OnCancelPressed != null)
        {
            OnCancelPressed();
        }
	}

	public void RemoveCancelAnimation()
	{
		if (currentCancelBtn == null) {
			return;
		}

		// currentCancelBtn is cleared at once, so ShowCancelAnimationButton makes a new one while
		// this one shrinks away.
		currentCancelBtn.enabled = false;
		iTween.ScaleTo(currentCancelBtn.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f ));
		Destroy(currentCancelBtn.gameObject, 0.31f);
		currentCancelBtn = null;
	}

	public bool IsDisabled()
	{
		return buttonsDisabled;
	}
}

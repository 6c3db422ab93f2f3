/*
 * Opens the assigned popup through the scene's scr_popupHandler when the scr_button on this object
 * is pressed.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(scr_button))]
class scr_popUpButton : MonoBehaviour {

	public RectTransform popup;
	private scr_popupHandler handler;
	private scr_button button;

	void Start() {
		
		// Uses whichever scr_popupHandler FindObjectOfType returns first.
		handler = FindObjectOfType<scr_popupHandler>();
		button = GetComponent<scr_button>();
		
		button.ButtonPressedEvent+= ButtonPressed;

	}
	
	private void ButtonPressed(scr_button source, float timeHeld) {

		print("pressed");

		handler.SetUpPopUp(popup);

	}


} 

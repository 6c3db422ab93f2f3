/*
 * Pressing the scr_button moves the main camera's parent instantly to orbitPoint's position,
 * leaving its rotation and the camera's local zoom offset unchanged.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(scr_button))]
class scr_snapToOrbit : MonoBehaviour {

	public Transform orbitPoint;
	private GameObject cameraCarriage;

	private scr_button button;

	void Start() {

		cameraCarriage = Camera.main.transform.parent.gameObject;

		button = GetComponent<scr_button>();
		
		button.ButtonPressedEvent+= ButtonPressed;

	}
	
	private void ButtonPressed(scr_button source, float timeHeld) {

		print("pressed");

		cameraCarriage.transform.position = orbitPoint.transform.position;

	}


} 

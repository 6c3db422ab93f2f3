/*
 * Shows one popup at a time over the orbit camera. SetUpPopUp turns camera input off, activates
 * the popup and fades its images and texts in over 0.5 s. While it is shown, a left click that
 * misses the popup's collider, or any left click when there is no collider, starts a 0.5 s fade
 * out. Afterwards the popup is hidden, camera input returns, the enableOnDisable objects are
 * activated and nameSprite is passed to scr_buttonHandler.ShowUIName.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

class scr_popupHandler : MonoBehaviour {
	
	public Canvas canvas;
	public GameObject[] enableOnDisable;
	public Sprite nameSprite;
	
	public float distanceFromCamera = 3;
	
	private scr_orbitCamera orbitCamera;
	
	private RectTransform currentPopUp;

	private Image[] canvasImages;
	private Text[] canvasTexts;

	private Collider currentCollider;

	private bool isActive;
	private bool transitioningOff;
	
	void Start() {
		
		orbitCamera = FindObjectOfType<scr_orbitCamera>();
		
	}
	
	public void SetUpPopUp(RectTransform popup) {
		
		orbitCamera.SetActive(false);
		
		popup.gameObject.SetActive(true);
		
		currentPopUp = popup;
		
		
		// These cached arrays drive UpdateAlpha for both fades, and each new popup replaces them.
		canvasImages = popup.GetComponentsInChildren<Image>();
		canvasTexts = popup.GetComponentsInChildren<Text>();
		
		currentCollider = popup.GetComponent<Collider>();
		
		for(int i = 0; i < canvasImages.Length; i++) {
			
			Color orgColor = canvasImages[i].color;
			
			canvasImages[i].color = new Color(orgColor.r, orgColor.g, orgColor.b, 0);
			
		}
		
		for(int i = 0; i < canvasTexts.Length; i++) {
			
			Color orgColor = canvasTexts[i].color;
			
			canvasTexts[i].color = new Color(orgColor.r, orgColor.g, orgColor.b, 0);
			
		}
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "onupdate", "UpdateAlpha"));
		
		isActive = true;
		
	}
	
	private void UpdateAlpha(float a) {

		for(int i = 0; i < canvasImages.Length; i++) {
			
			// The first Image in the array is capped at alpha 0.5, so it stays half transparent
			// while the rest reach full opacity.
			if(i == 0) {
				Color orgColor = canvasImages[i].color;
				canvasImages[i].color =  new Color(orgColor.r, orgColor.g, orgColor.b, Mathf.Clamp(a, 0, 0.5f));
				
			} else {
				
				Color orgColor = canvasImages[i].color;
				canvasImages[i].color =  new Color(orgColor.r, orgColor.g, orgColor.b, a);
				
			}
			
		}
		
		for(int i = 0; i < canvasTexts.Length; i++) {
			
			Color orgColor = canvasTexts[i].color;
			canvasTexts[i].color =  new Color(orgColor.r, orgColor.g, orgColor.b, a);
			
		}
		
	}
	
	void Update() {
		
		if(!isActive || transitioningOff) return;
		
		
		if(Input.GetMouseButtonDown(0)) {
			
			bool clickedOutside = true;
			
			if(currentCollider != null) {
				
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit rayhit;
				
				// Tests only this popup's collider, with 99999 as the maximum ray distance.
				clickedOutside = !currentCollider.Raycast(ray, out rayhit, 99999);
				
			}
			
			if(clickedOutside) {
				StartCoroutine("TransitionOff");
			}
			
		}
		
	}
	
	IEnumerator TransitionOff() {

		// Set here so Update ignores further clicks until the fade out has finished.
		transitioningOff = true;

		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "onupdate", "UpdateAlpha"));

		yield return new WaitForSeconds(0.5f);

		transitioningOff = false;
		
		currentPopUp.gameObject.SetActive(false);
		orbitCamera.SetActive(true);
		
		isActive = false;
		
		for(int i = 0; i < enableOnDisable.Length; i++) {
			enableOnDisable[i].SetActive(true);
		}
		
		scr_buttonHandler.Instance.ShowUIName(nameSprite);

	}

	public bool IsActive() {

		return isActive;

	}

}

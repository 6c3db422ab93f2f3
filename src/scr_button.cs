/*
 * Turns a collider into a button driven by mouse button 0 and a raycast from viewCamera. A press
 * starts only when the click lands on this collider. While the button is held, moving on and off
 * it raises ButtonDownEvent and ButtonUpEvent and scales it between startScale and targetScale.
 * Releasing over it raises ButtonPressedEvent with the seconds held. Input is ignored while the
 * scene's scr_popupHandler is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scr_button : MonoBehaviour 
{
	public delegate void ButtonDelegate (scr_button source, float timeHeld);
	public event ButtonDelegate ButtonPressedEvent;
	public event ButtonDelegate ButtonDownEvent;
	public event ButtonDelegate ButtonUpEvent;

	public Camera viewCamera;

	public object data;
	public bool startDisabled;
	/// <summary>
	/// isDown means the current press began on this collider; isPressed means the pointer is over
	/// it now.
	/// </summary>
	bool isDown = false;
	bool isPressed = false;
	float timeHoldDown = 0.0f;
	bool isDisabled = false;
    Collider collider;

	public float startScale = 1.0f;
	public float targetScale = 1.05f;
	public float scaleTime = 0.05f;
	public float tweenDelay = 0.3f;
	Vector3 defaultScale = Vector3.one;
	bool scaleUpAgain = true;
	
    SpriteRenderer icon;
    Vector3 iconDefaultScale = Vector3.one;
	
	bool hadPopUp;
	scr_popupHandler popupHandler;

	void Start () 
	{
		SetDisabled(startDisabled);

        if (viewCamera == null)
        {
		    viewCamera = Camera.main;
        }

        collider = GetComponent<Collider>();
		popupHandler = FindObjectOfType<scr_popupHandler>();

        icon = GetComponentInChildren<SpriteRenderer>();

        if (icon != null)
        {
            // The icon scale is captured here because the first OnEnable runs before Start, while
            // icon is still null, so the pop-in is started again below.
            iconDefaultScale = icon.transform.localScale;

            ShowButton();
        }
	}

	public void OnEnable ()
	{
		scaleUpAgain = true;
		ShowButton();
	}
	
	void ShowButton()
	{
		if (icon != null)
		{
			icon.transform.localScale = iconDefaultScale;
			iTween.ScaleFrom(icon.gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "delay", tweenDelay, "easetype", iTween.EaseType.easeOutBack));
		}
	}
	
	void OnDisable()
	{
		// Also runs when scr_buttonHandler sets enabled to false. It drops any half-finished press
		// so that no events fire for it later.
		StopAllCoroutines();
		
		isDown = false;
		isPressed = false;
		scaleUpAgain = false;
	}

	public void SetDefaultScale(Vector2 to)
	{
		defaultScale = new Vector3(to.x, to.y, defaultScale.z);
	}
	
	public void SetScaleUpAgain(bool to)
	{
		scaleUpAgain = to;
	}
	
	IEnumerator coScale(Vector3 defaultScale, float startScale, float endScale)
	{
		// Uses real time, so the tween still runs when Time.timeScale is 0. Example: with
		// scaleTime 0.05 and a scale from 1 to 1.05, at 0.025 s t is 0.5 and the scale is
		// defaultScale * 1.025.
		float t0 = Time.realtimeSinceStartup;
		Vector3 scale = defaultScale;
		float s = 0;
		while (s < scaleTime)
		{
			float t = Mathf.Clamp01(s/scaleTime);
			float scl = Mathf.Lerp(startScale, endScale, t);
			
			scale = defaultScale * scl;
			transform.localScale = scale;
			yield return 0;
			s = Time.realtimeSinceStartup - t0;
		}

		var newScale = defaultScale * endScale;
		newScale.z = transform.localScale.z;
		transform.localScale = newScale;
	}

	void Update () 
	{
		if (popupHandler.IsActive()) {
			hadPopUp = true;
			return;
		}
		
		if (hadPopUp)
		{
			//makes sure that after popup closes, we don't click the button
			if (Input.GetMouseButtonUp(0)) {
				hadPopUp = false;
			}
			return;
		}
		
		if (isDown)
		{
			Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			Physics.Raycast(ray, out hit);

			// A raycast that hits nothing, or hits another collider first, counts as off the
			// button.
			bool stillDown = hit.collider == collider;
			if (!isPressed && stillDown)
			{
				isPressed = true;
				
				StopAllCoroutines();
                if (gameObject.activeInHierarchy)
                    StartCoroutine(coScale(defaultScale, startScale, targetScale));

				if (ButtonDownEvent != null) {
					ButtonDownEvent(this, timeHoldDown);
				}
			}
			else if (isPressed && !stillDown)
			{
				isPressed = false;
				
				StopAllCoroutines();
                if (gameObject.activeInHierarchy)
                    StartCoroutine(coScale(defaultScale, targetScale, startScale));

				if (ButtonUpEvent != null) {
					ButtonUpEvent(this, timeHoldDown);
				}
				timeHoldDown = 0;
			}
			
			
			if (isPressed)
			{
				// Time is counted only while the pointer is over the button, and it is zeroed each
				// time the pointer leaves.
				timeHoldDown += Time.deltaTime;
			}
			
			if (Input.GetMouseButtonUp(0))
			{
				isDown = false;

				// Releasing off the button ends the press without ButtonPressedEvent.
				if (stillDown && ButtonPressedEvent != null)
				{
					ButtonPressedEvent(this, timeHoldDown);
				}

				StopAllCoroutines();
				
				// With scaleUpAgain false, the button stays at whatever scale the stopped tween
				// left.
				if (scaleUpAgain && gameObject.activeInHierarchy)
				{
					StartCoroutine(coScale(defaultScale, targetScale, startScale));
				}
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				Physics.Raycast(ray, out hit);

				if (hit.collider == collider)
				{
					StopAllCoroutines();

					isDown = true;
					isPressed = false;
					
					timeHoldDown = 0;
				}
			}
		}
	}

	public bool IsDown()
	{
		return isDown;
	}
	
	public float GetTimeHeldDown()
	{
		return timeHoldDown;
	}
	
	public void ResetButton()
	{
		// Clears the press silently: no Up or Pressed event fires.
		isPressed = false;
		isDown = false;
		StopAllCoroutines();
	}

	public void SetDisabled(bool to)
	{
		isDisabled = to;
		// Deactivating fires OnDisable; reactivating fires OnEnable, which replays the icon
		// pop-in.
		enabled = !isDisabled;
		gameObject.SetActive(!isDisabled);
	}

	public bool IsDisabled()
	{
		return isDisabled;
	}
}

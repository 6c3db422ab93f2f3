/*
 * Gives a UI element press feedback. While the pointer is held on it, animationObject (or this
 * object when none is set) is enlarged. It returns to its starting scale when the pointer leaves
 * or is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class scr_canvasButtonAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler 
{
	public GameObject animationObject;
	Button button;
	
	RectTransform rectTransform;

	bool mouseDown = false;
	Vector3 startScale = Vector3.one;

	void Start () 
	{
		button = GetComponent<Button>();

		if (animationObject == null) {
			rectTransform = GetComponent<RectTransform>();
		} else {
			rectTransform = animationObject.GetComponent<RectTransform>();
		}
		startScale = rectTransform.localScale;
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (mouseDown)
			rectTransform.localScale = startScale + rectTransform.localScale * 0.1f;
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		if (mouseDown)
			rectTransform.localScale = startScale;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		mouseDown = true;
		// Example: with a start scale of 1, the new scale is 1 + 0.1 = 1.1.
		rectTransform.localScale = startScale + rectTransform.localScale * 0.1f;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		mouseDown = false;
		rectTransform.localScale = startScale;
	}
}

/*
 * Deactivates this object when scr_buttonHandler raises OnCancelPressed. It subscribes in Start,
 * after Awake has set Instance.
 */
using UnityEngine;

public class scr_disableOnCancelPressed : MonoBehaviour 
{
	void Start () 
    {
        scr_buttonHandler.Instance.OnCancelPressed += OnCancelPressed;
	}
	
    void OnCancelPressed()
    {
        gameObject.SetActive(false);
    }
}

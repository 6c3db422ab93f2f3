/*
 * Hides the UI name through the scr_buttonHandler singleton, which must already be set.
 */
using UnityEngine;

public class scr_fxHideUiName : MonoBehaviour, IButtonEffect
{
    public void Execute()
    {
        scr_buttonHandler.Instance.HideUIName();
    }
}

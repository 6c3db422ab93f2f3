/*
 * When the effect runs, shows this effect's name sprite through the scr_buttonHandler singleton.
 */
using UnityEngine;

public class scr_fxShowUiName : MonoBehaviour, IButtonEffect
{
    public Sprite uiName;

    public void Execute()
    {
        scr_buttonHandler.Instance.ShowUIName(uiName);
    }
}

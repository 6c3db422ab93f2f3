/*
 * Button effect with one inspector flag, shouldActivate, which Execute checks.
 */
using UnityEngine;

public class scr_fxReturnButton : MonoBehaviour, IButtonEffect
{
    public bool shouldActivate = true;

    public void Execute()
    {
        if(shouldActivate)
        {
            return;
        }
    }
}

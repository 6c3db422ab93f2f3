/*
 * When the effect runs, sets each listed Transform's rotation relative to its parent to one shared
 * Euler value.
 */
using UnityEngine;

public class scr_fxSetRotation : MonoBehaviour, IButtonEffect
{
    public Transform[] gameObjects;
    public Vector3 localRotation = Vector3.zero;

    public void Execute()
    {
        for (int i = 0; i < gameObjects.Length; ++i)
        {
            gameObjects[i].localEulerAngles = localRotation;
        }
    }
}

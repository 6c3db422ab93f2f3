/*
 * When the effect runs, activates every listed GameObject and skips null slots in the array.
 */
using UnityEngine;

public class scr_fxEnableGameObjects : MonoBehaviour, IButtonEffect
{
    public GameObject[] gameObjects;

    public void Execute()
    {
        for(int i = 0; i < gameObjects.Length; ++i)
        {
            if(gameObjects[i] != null)
            {
                gameObjects[i].SetActive(true);
            }
        }
    }
}

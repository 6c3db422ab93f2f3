/*
 * When the effect runs, calls Play on each listed scr_fruit_mangoLadder and skips null slots.
 */
using UnityEngine;

public class scr_fxPlayDelayedAnimation : MonoBehaviour, IButtonEffect
{
    public scr_fruit_mangoLadder[] animations;

    public void Execute()
    {
        for (int i = 0; i < animations.Length; ++i)
        {
            if (animations[i] != null)
            {
                animations[i].Play();
            }
        }
    }
}

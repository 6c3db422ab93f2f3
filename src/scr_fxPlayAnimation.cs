/*
 * When the effect runs, plays one named state on each listed Animator and skips null slots.
 */
using UnityEngine;

public class scr_fxPlayAnimation : MonoBehaviour, IButtonEffect
{
    public Animator[] animations;
    public string animationName = string.Empty;

    public bool restart = true;

    public void Execute()
    {
        for(int i = 0; i < animations.Length; ++i)
        {
            if(animations[i] != null)
            {
                // When restart is off, an Animator already in that state on layer 0 keeps playing
                // instead of starting again from the beginning.
                if(!restart)
                {
                    if (animations[i].GetCurrentAnimatorStateInfo(0).IsName(animationName))
                        continue;
                }

                animations[i].Play(animationName);
            }
        }
    }
}

/*
 * Plays a separate named state on each Animator, pairing animations and animationNames by index.
 */
using UnityEngine;

public class scr_fxPlayAnimations : MonoBehaviour, IButtonEffect
{
    public Animator[] animations;
    public string[] animationNames;
    public bool restart = true;

    public void Execute()
    {
        // A size mismatch is logged but does not stop the effect. With three Animators and two
        // names, the first two play and the third is skipped.
        if (animationNames.Length != animations.Length)
        {
            Debug.LogError("Animation name size does not equal animation size");
        }

        for(int i = 0; i < animations.Length && i < animationNames.Length; ++i)
        {
            if(animations[i] != null)
            {
                // When restart is off, an Animator already in its state on layer 0 is left as it
                // is.
                if (!restart)
                {
                    if (animations[i].GetCurrentAnimatorStateInfo(0).IsName(animationNames[i]))
                        continue;
                }

                animations[i].Play(animationNames[i]);
            }
        }
    }
}

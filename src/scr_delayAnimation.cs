/*
 * On each enable, plays this object's Animator on layer 0 from normalized time 0.99.
 */
using UnityEngine;

public class scr_delayAnimation : MonoBehaviour 
{
    Animator anim;

    void OnEnable()
    {
        anim = GetComponent<Animator>();
        anim.Play(0, 0, 0.99f);
    }
}

/*
 * Turns this object each frame toward lookAtTarget, or straight away from it when lookAway is set,
 * either at once or eased with Slerp.
 */
using UnityEngine;

public class scr_LookAt : MonoBehaviour 
{
    public Transform lookAtTarget;
    public bool lookAway;
    public bool slerpIt = false;
    public float sleprSpeed = 1.0f;

    void Update()
    {
        if (lookAtTarget == null)
            return;

        if (!lookAway)
        {
            // With slerpIt, each frame covers sleprSpeed * deltaTime of the remaining angle. At
            // speed 1 and 60 fps that is about 1.7% per frame, so the turn eases in and never
            // quite arrives.
            if (!slerpIt)
                transform.LookAt(lookAtTarget);
            else
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookAtTarget.transform.position - transform.position), sleprSpeed * Time.deltaTime);
        }
        else
        {
            Vector3 dirFromAtoB = (transform.position - lookAtTarget.position);
            if (!slerpIt)
                transform.rotation = Quaternion.LookRotation(dirFromAtoB.normalized);
            else
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dirFromAtoB), sleprSpeed * Time.deltaTime);
        }
    }
}

/*
 * Turns this object toward cameraToLookAt around the vertical axis only, by aiming at the camera's
 * position moved to this object's height.
 */
using UnityEngine;

public class scr_LookAtVertical : MonoBehaviour 
{
    public Camera cameraToLookAt;

    void Update()
    {
        Vector3 v = cameraToLookAt.transform.position - transform.position;
        v.x = v.z = 0.0f;
        transform.LookAt(cameraToLookAt.transform.position - v);
    }
}

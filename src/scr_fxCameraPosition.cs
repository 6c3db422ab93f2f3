/*
 * When the effect runs, places the parent transform of the scene's scr_orbitCamera at a fixed
 * world position.
 */
using UnityEngine;

public class scr_fxCameraPosition : MonoBehaviour, IButtonEffect
{
    private scr_orbitCamera camera;
    public Vector3 position = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        camera = GameObject.FindObjectOfType<scr_orbitCamera>();
    }

    public void Execute()
    {
        if (camera != null)
        {
            // The camera must have a parent transform; if no camera was found, this branch is
            // skipped and a message is logged.
            camera.transform.parent.position = position;
        }
        else
        {
            Debug.Log("No camera attached to " + gameObject.name);
        }
    }
}

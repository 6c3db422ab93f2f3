/*
 * When the effect runs, moves the parent transform of the scene's scr_orbitCamera to orbitPoint's
 * position.
 */
using UnityEngine;

public class scr_fxCameraOrbit : MonoBehaviour, IButtonEffect
{
    public Transform orbitPoint;
    private scr_orbitCamera camera;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up once; if no scr_orbitCamera exists, Execute only logs a message.
        camera = GameObject.FindObjectOfType<scr_orbitCamera>();
    }

    public void Execute()
    {
        if (camera != null)
        {
            camera.transform.parent.position = orbitPoint.transform.position;
        }
        else
        {
            Debug.Log("No camera attached to " + gameObject.name);
        }
    }
}

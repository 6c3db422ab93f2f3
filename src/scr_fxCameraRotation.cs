/*
 * When the effect runs, sets the world Euler angles of the orbit camera's parent to a fixed value,
 * which turns the camera with it.
 */
using UnityEngine;

public class scr_fxCameraRotation : MonoBehaviour, IButtonEffect
{
    private scr_orbitCamera camera;
    public Vector3 euler = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up once; if none is found, Execute only logs a message.
        camera = GameObject.FindObjectOfType<scr_orbitCamera>();
    }

    public void Execute()
    {
        if(camera != null)
        {
            camera.transform.parent.eulerAngles = euler;
        }
        else
        {
            Debug.Log("No camera attached to " + gameObject.name);
        }
    }
}

/*
 * Copies a preset of zoom limits and height cap onto the scene's scr_orbitCamera when the effect
 * runs, and can also jump the zoom straight to setZoomTo.
 */
using UnityEngine;

public class scr_fxCameraProperties : MonoBehaviour, IButtonEffect
{
    /// <summary>
    /// With the defaults, minZoom (-15) stays below maxZoom (-4.24), and both are negative.
    /// </summary>
    public float minZoom = -15;
    public float maxZoom = -4.24f;
    public float heightCap = 20.0f;
    public bool setZoom = false;
    public float setZoomTo = 0.0f;

    private scr_orbitCamera camera;

    // Start is called before the first frame update
    void Start()
    {
        camera = GameObject.FindObjectOfType<scr_orbitCamera>();
    }

    public void Execute()
    {
        if (camera != null)
        {
            camera.cameraHeightCap = heightCap;
            camera.minZoom = minZoom;
            camera.maxZoom = maxZoom;

            if(setZoom)
            {
                // Zoom here is the camera's local x offset. The position is copied, changed and
                // assigned back because localPosition returns a copy of the Vector3.
                Vector3 localPosition = camera.transform.localPosition;
                localPosition.x = setZoomTo;
                camera.transform.localPosition = localPosition;
            }
        }
        else
        {
            Debug.Log("No camera attached to " + gameObject.name);
        }
    }
}

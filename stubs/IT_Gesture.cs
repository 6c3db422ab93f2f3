// A working replacement of the IT_Gesture touch library, written from its caller scr_orbitCamera:
// a component that reads Input each frame and raises drag, pinch and double-tap events.
using System;
using UnityEngine;

public class IT_Gesture : MonoBehaviour
{
    const float doubleTapTime = 0.3f, doubleTapDistance = 30;

    public static IT_Gesture instance;

    public static event Action<DragInfo> onDraggingE;
    public static event Action<PinchInfo> onPinchE;
    public static event Action<Vector2> onDoubleTapE;

    public float defaultDPI = 96;

    bool wasHeld, wasPinching;
    Vector2 last;
    float lastDistance, lastTapTime = float.NegativeInfinity;
    Vector2 lastTap;

    void Awake()
    {
        instance = this;
    }

    /// <summary>Screen.dpi over defaultDPI; 1 when either is 0.</summary>
    public static float GetDPIFactor()
    {
        return Screen.dpi == 0 || instance.defaultDPI == 0 ? 1 : Screen.dpi / instance.defaultDPI;
    }

    void Update()
    {
        if (Input.touchCount >= 2)
        {
            // Positive when the two touches close in.
            float distance = (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude;
            if (wasPinching && distance != lastDistance && onPinchE != null) onPinchE(new PinchInfo { magnitude = lastDistance - distance });
            lastDistance = distance;
            wasPinching = true;
            wasHeld = false;
            return;
        }
        wasPinching = false;

        bool held = Input.touchCount == 1 || Input.GetMouseButton(0);
        Vector2 position = Input.touchCount == 1 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
        if (held && !wasHeld)
        {
            float now = Time.realtimeSinceStartup;
            if (now - lastTapTime <= doubleTapTime && (position - lastTap).magnitude <= doubleTapDistance)
            {
                lastTapTime = float.NegativeInfinity;
                if (onDoubleTapE != null) onDoubleTapE(position);
            }
            else
            {
                lastTapTime = now;
                lastTap = position;
            }
        }
        else if (held && (position - last).magnitude > 0 && onDraggingE != null)
        {
            onDraggingE(new DragInfo { delta = position - last });
        }
        wasHeld = held;
        last = position;
    }
}

public class DragInfo
{
    /// <summary>The move in pixels since the last frame.</summary>
    public Vector2 delta;
}

public class PinchInfo
{
    /// <summary>The change of the two touches' distance in pixels, positive when they close in.</summary>
    public float magnitude;
}

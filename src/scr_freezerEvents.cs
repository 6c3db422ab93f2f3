/*
 * Animates two freezer doors about the y axis with iTween. Opening turns the front door to 100
 * degrees and the back door to -100 degrees over one second with sine easing. Closing turns a door
 * back to 0.
 */
using UnityEngine;

public class scr_freezerEvents : MonoBehaviour
{
    public GameObject frontDoor;
    public GameObject backDoor;

    public scr_moveGameObjectButtonToggle frontDoorBtn;
    public scr_moveGameObjectButtonToggle backDoorBtn;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OpenFrontDoor()
    {
        iTween.RotateTo(frontDoor, iTween.Hash(
                "y", 100,
                "time", 1,
                "delay", 0,
                "easetype", iTween.EaseType.easeInOutSine
            ));
    }

    public void OpenBackDoor()
    {
        iTween.RotateTo(backDoor, iTween.Hash(
                "y", -100,
                "time", 1,
                "delay", 0,
                "easetype", iTween.EaseType.easeInOutSine
            ));
    }

    /// <summary>
    /// Closing also switches the matching toggle button off so it agrees with the closed door; the
    /// open methods leave the buttons alone.
    /// </summary>
    public void CloseFrontDoor()
    {
        frontDoorBtn.ToggleManuallyOff();

        iTween.RotateTo(frontDoor, iTween.Hash(
                "y", 0,
                "time", 1,
                "delay", 0,
                "easetype", iTween.EaseType.easeInOutSine
            ));
    }

    public void CloseBackDoor()
    {
        backDoorBtn.ToggleManuallyOff();

        iTween.RotateTo(backDoor, iTween.Hash(
                "y", 0,
                "time", 1,
                "delay", 0,
                "easetype", iTween.EaseType.easeInOutSine
            ));
    }

    /// <summary>
    /// Skips the tween: it sets world rotation to identity immediately, then switches both toggle
    /// buttons off.
    /// </summary>
    public void CloseDoorsInstantly()
    {
        backDoor.transform.rotation = Quaternion.identity;
        frontDoor.transform.rotation = Quaternion.identity;

        frontDoorBtn.ToggleManuallyOff();
        backDoorBtn.ToggleManuallyOff();
    }
}

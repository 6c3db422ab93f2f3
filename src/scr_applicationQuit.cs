/*
 * On Android, quits the application when Escape, the key the system back button sends, is pressed.
 */
using UnityEngine;

class scr_applicationQuit : MonoBehaviour
{
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}

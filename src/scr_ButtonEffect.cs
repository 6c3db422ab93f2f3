/*
 * Runs every IButtonEffect on this GameObject whenever the required scr_button raises
 * ButtonPressedEvent, using the effect list cached once in Start.
 */
using UnityEngine;

[RequireComponent(typeof(scr_button))]
public class scr_ButtonEffect : MonoBehaviour
{
    private IButtonEffect[] effects;
    private scr_button button;
    
    // Start is called before the first frame update
    void Start()
    {
        effects = GetComponents<IButtonEffect>();
        button = GetComponent<scr_button>();

        button.ButtonPressedEvent += OnButtonPressed;
    }

    /// <summary>
    /// The source button and hold time are ignored, so every press runs all effects the same way.
    /// </summary>
    private void OnButtonPressed(scr_button source, float timeHeld)
    {
        for (int i = 0; i < effects.Length; ++i)
        {
            effects[i].Execute();
        }
    }
}

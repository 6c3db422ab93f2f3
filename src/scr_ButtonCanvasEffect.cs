/*
 * Connects a Unity UI Button to the effect components on the same GameObject. A click first raises
 * OnButtonPressed, then runs each IButtonEffect found in Start, in component order.
 */
using UnityEngine;
using UnityEngine.UI;

public class scr_ButtonCanvasEffect : MonoBehaviour
{
    public event System.Action OnButtonPressed;

    private Button button;
    private IButtonEffect[] effects;

    
    // Start is called before the first frame update
    void Start()
    {
        // Effects are collected once here, so effect components added after Start never run.
        effects = GetComponents<IButtonEffect>();
        button = GetComponent<Button>();

        button.onClick.AddListener(OnPressed);
    }

    private void OnPressed()
    {
        if (OnButtonPressed != null)
        {
            OnButtonPressed();
        }

        for(int i = 0; i < effects.Length; ++i)
        {
            effects[i].Execute();
        }
    }
}

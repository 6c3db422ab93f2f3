/*
 * Fades the view in or out by drawing a flat-colored quad over what the camera has just rendered,
 * and by animating that quad's alpha over fadeTime seconds. The FadeIn and FadeOut coroutines
 * write the color into fadeMaterial at the end of each frame. OnPostRender draws with that color
 * while fadeState is fading. A fade-in runs on every enable and scene load. StartFadeIn and
 * StartFadeOut start a fade on request unless one is already running, and onFadedIn or onFadedOut
 * fires when it completes.
 */
using System.Collections;
using UnityEngine;
using System;

//Lets visually fade in/out the screen, similar to UE4
//attach to OVRCameraRig

public class OVRScreenFade : MonoBehaviour
{
    enum FadeState
    {
        clean = 0,
        fading = 1
    }

    public event Action<OVRScreenFade> onFadedIn;

    public event Action<OVRScreenFade> onFadedOut;

    Material fadeMaterial = null;
    bool isFading = false;
    /// <summary>
    /// Decides whether OnPostRender draws. FadeOut never sets it back to clean, so after a fade-out
    /// the opaque quad keeps covering the view until a fade-in ends.
    /// </summary>
    FadeState fadeState = FadeState.clean;

    public float fadeTime = 2.0f;
    public Color fadeColor = new Color(0.01f, 0.01f, 0.01f, 1.0f);

    YieldInstruction fadeInstruction = new WaitForEndOfFrame();

    void Awake()
    {
        fadeMaterial = new Material(Shader.Find("Oculus/Unlit Transparent Color"));
    }

    void OnEnable()
    {
        // Started directly, without the isFading check, so this fade-in runs even while another
        // fade is in progress.
        StartCoroutine(FadeIn());
    }

    void OnLevelWasLoaded(int level) //used when loading a new scene
    {
        StartCoroutine(FadeIn());
    }

    void OnDestroy()
    {
        if (fadeMaterial != null)
        {
            Destroy(fadeMaterial);
        }
    }

    public void StartFadeIn()
    {
        if (isFading)
            return;
        
        StartCoroutine("FadeIn");
    }

    public void StartFadeOut()
    {
        if (isFading)
            return;

        StartCoroutine("FadeOut");
    }

    IEnumerator FadeIn()
    {
        fadeState = FadeState.fading;

        float elapsedTime = 0f;
        fadeColor.a = 1f;
        fadeMaterial.color = fadeColor;
        Color color = fadeColor;
        isFading = true;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;
            // Example: with fadeTime 2, after 0.5 s alpha is 1 - 0.25 = 0.75. Once elapsedTime
            // passes 2, the clamp holds it at 0.
            color.a = 1 - Mathf.Clamp01(elapsedTime / fadeTime);
            fadeMaterial.color = color;
        }

        isFading = false;
        fadeState = FadeState.clean;

        if (onFadedIn != null)
        {
            onFadedIn(this);
        }
    }

    IEnumerator FadeOut()
    {
        fadeState = FadeState.fading;

        float elapsedTime = 0f;
        fadeColor.a = 0f;
        fadeMaterial.color = fadeColor;
        Color color = fadeColor;
        isFading = true;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;
            color.a = Mathf.Clamp01(elapsedTime / fadeTime);
            fadeMaterial.color = color;
        }

        isFading = false;

        if (onFadedOut != null)
        {
            onFadedOut(this);
        }
    }

    public bool IsFading()
    {
        return isFading;
    }

    void OnPostRender()
    {
        if (fadeState == FadeState.fading)
        {
            fadeMaterial.SetPass(0);
            GL.PushMatrix();
            GL.LoadOrtho(); // matrix and stack are reset with PushMatrix/PopMatrix
            GL.Color(fadeMaterial.color);
            GL.Begin(GL.QUADS);
            GL.Vertex3(0f, 0f, -12f);
            GL.Vertex3(0f, 1f, -12f);
            GL.Vertex3(1f, 1f, -12f);
            GL.Vertex3(1f, 0f, -12f);
            GL.End();
            GL.PopMatrix();
        }
    }
}

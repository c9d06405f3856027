/*
 * Fades this object's material from fully opaque to transparent right after the scene loads, and
 * calls PlayNotReallyLost in Start.
 */
using UnityEngine;
using System.Collections;

public class ScreenTransition : MonoBehaviour {

    private Renderer myRenderer;

    private Color color;

    void Awake()
    {
        myRenderer = GetComponent<Renderer>();

        FlashScreen();
    }

    void Start()
    {
        SpinMasterDJ.Instance.PlayNotReallyLost();
    }

    void FlashScreen()
    {
        color = myRenderer.material.color;
        color.a = 1f;
        myRenderer.material.color = color;
        StartCoroutine(FlashScreenRoutine());
    }

    IEnumerator FlashScreenRoutine()
    {
        while (color.a > 0f)
        {
            yield return new WaitForEndOfFrame();
            // Alpha drops by twice the fixed step each frame; with a 0.02 step that is 0.04 per
            // frame, so the fade takes 25 frames.
            color.a -= Time.fixedDeltaTime * 2f;
            myRenderer.material.color = color;
        }
        myRenderer.material.color = color;
    }
}

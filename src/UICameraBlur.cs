/*
 * Eases the camera's BlurOptimized effect toward on or off each frame, following a static flag
 * that any script sets through SetBlur. blurAmount is the 0–1 progress fed through blurCurve into
 * blurSize, and the effect is disabled while progress sits at zero.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class UICameraBlur : MonoBehaviour
{
    [Range(0, 1)]
    public float blurAmount;
    [Range(0, 1)]
    public float duration;

    public  AnimationCurve  blurCurve;
    /// <summary>
    /// Static, so every UICameraBlur follows the most recent SetBlur call.
    /// </summary>
    private static bool     isBlurred;

    void Update()
    {
        // blurSize uses the previous frame's progress, because UpdateBlur steps it afterwards.
        GetComponent<BlurOptimized>().blurSize = blurCurve.Evaluate(blurAmount);
        UpdateBlur();
    }

    private void UpdateBlur()
    {
        if (isBlurred)
        {
            // duration is a per-frame step, not seconds: 0.1 reaches full blur in 10 frames.
            blurAmount += duration;
            if (blurAmount >= 1)
                blurAmount = 1;
        }
        else
        {
            blurAmount -= duration;
            if (blurAmount <= 0)
                blurAmount = 0;
        }
        if(blurAmount == 0)
        {
            GetComponent<BlurOptimized>().enabled = false;
        }
        else
        {
            GetComponent<BlurOptimized>().enabled = true;
        }
    }

    public static void SetBlur(bool value)
    {
        isBlurred = value;
    }
}

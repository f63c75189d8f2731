/*
 * Each frame fades a black overlay sprite in while StarManager reports a star appearing, and out
 * otherwise. A 0–1 progress value is mapped through dimCurve to the overlay's alpha.
 */
using System;
using UnityEngine;

public class StarDimmer : MonoBehaviour
{
    private float dimFactor;
    public AnimationCurve dimCurve;
    [SerializeField]
    private GameObject screenObject;

    [Range(0, 0.1f)]
    public float smoothing = 0.05f;

    void Update()
    {
        if(StarManager.IsStarAppearing())
        {
            dimFactor += smoothing;
            if (dimFactor >= 1)
                dimFactor = 1;
        }
        else
        {
            // Fading out steps twice as fast as fading in. With smoothing 0.05, full dim takes 20
            // frames to reach but 10 frames to clear.
            dimFactor -= smoothing + smoothing;
            if (dimFactor <= 0)
                dimFactor = 0;
        }
        screenObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, dimCurve.Evaluate(dimFactor));
    }
}

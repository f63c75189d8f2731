/*
 * Sets the shared camera blur on or off each time this object becomes enabled.
 */
using UnityEngine;

public class UICameraBlurItem : MonoBehaviour
{
    public bool CameraBlurred;

    void OnEnable()
    {
        UICameraBlur.SetBlur(CameraBlurred);
    }
}

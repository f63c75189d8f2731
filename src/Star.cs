/*
 * Marks a star uncollected again each time its object is enabled.
 */
using UnityEngine;

public class Star : MonoBehaviour
{

    public bool collected;

    private void OnEnable()
    {
        collected = false;
    }


}

/*
 * Plays its assigned clip through UIAudioManager's shared static sound source, for example from a
 * UI event hook.
 */
using UnityEngine;

public class UIAudio : MonoBehaviour
{
    [SerializeField]
    private AudioClip targetClip;

    public void PlaySound()
    {
        UIAudioManager.PlaySound(targetClip);
    }
}

/*
 * Relays the recorder's save callbacks to UnityEvents. Pre-processing completion is forwarded at
 * once. The file-saved callback only sets a flag, which Update turns into a single OnSaveComplete
 * call on a later frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Moments;
using UnityEngine.Events;

public class UIReplaySave : MonoBehaviour
{
    private Recorder    gifRecorder;

    public UnityEvent   OnPreProcessingComplete;
    public UnityEvent   OnSaveComplete;

    private bool doneSaving;

    void Start()
    {
        gifRecorder = Camera.main.GetComponent<Recorder>();
        gifRecorder.OnPreProcessingDone += OnPreProcessingDone;
        gifRecorder.OnFileSaved += OnFileSaved;
    }

    void OnPreProcessingDone()
    {
        OnPreProcessingComplete.Invoke();
        // Clears any saved flag left unhandled, so OnSaveComplete answers only a save finished
        // after this point.
        doneSaving = false;
    }

    void OnFileSaved(int id, string filePath)
    {
        doneSaving = true;
    }

    void Update()
    {
        if(doneSaving)
        {
            doneSaving = false;
            OnSaveComplete.Invoke();
            Debug.Log("Done Saving");
        }
    }
}

/*
 * On enable, either flushes the main camera's recorder and starts recording, or pauses it,
 * depending on isRecording.
 */
using UnityEngine;
using UnityEngine.UI;
using Moments;

public class UIReplayRecord : MonoBehaviour
{
    [SerializeField]
    private bool isRecording;

    void OnEnable()
    {
        if (isRecording)
        {
            // RestartReplay runs before Record, so the flush always happens ahead of the new
            // recording.
            RestartReplay();
            Camera.main.GetComponent<Recorder>().Record();
        }
        else
        {
            Camera.main.GetComponent<Recorder>().Pause();
        }
    }

    public void RestartReplay()
    {
        Camera.main.GetComponent<Recorder>().FlushMemory();
    }
}

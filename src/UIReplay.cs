/*
 * Plays back the main camera's recorded GIF frames on a RawImage. Enabling pauses recording and
 * sets up playback, then every frame shows the texture the recorder returns.
 */
using UnityEngine;
using UnityEngine.UI;
using Moments;

public class UIReplay : MonoBehaviour
{
    private Recorder        gifRecorder;
    private RawImage        display;
    
    void Awake()
    {
        gifRecorder = Camera.main.GetComponent<Recorder>();
        display     = GetComponent<RawImage>();
    }

	void OnEnable()
	{
        gifRecorder.Pause();
        gifRecorder.SetupPlayback();
    }

    void Update()
    {
        display.texture = gifRecorder.PlaybackGif();
    }
}

// Stand-in for the Moments recorder plug-in: it keeps the camera's last seconds as frames and
// saves them as an animated GIF. The renderer is a stand-in, so each frame is a blank picture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;

namespace Moments
{
    public class Recorder : MonoBehaviour
    {
        public int width = 320;
        public int height = 200;
        public int framePerSecond = 15;
        public float bufferSize = 3;

        public RecorderState State { get; private set; } = RecorderState.Paused;
        public Action OnPreProcessingDone;
        public Action<int, string> OnFileSaved;

        private readonly List<RenderTexture> frames = new List<RenderTexture>();
        private float elapsed;
        private int playbackIndex;

        public void Record()
        {
            State = RecorderState.Recording;
        }

        public void Pause()
        {
            State = RecorderState.Paused;
        }

        public void FlushMemory()
        {
            frames.Clear();
        }

        public void SetupPlayback()
        {
            playbackIndex = 0;
        }

        // The next kept frame, and the first again after the last.
        public RenderTexture PlaybackGif()
        {
            if (frames.Count == 0) return null;
            RenderTexture frame = frames[playbackIndex % frames.Count];
            playbackIndex = (playbackIndex + 1) % frames.Count;
            return frame;
        }

        private void Update()
        {
            if (State != RecorderState.Recording) return;
            elapsed += Time.deltaTime;
            while (elapsed >= 1f / framePerSecond)
            {
                elapsed -= 1f / framePerSecond;
                frames.Add(new RenderTexture(width, height, 24));
                if (frames.Count > framePerSecond * bufferSize) frames.RemoveAt(0);
            }
        }

        public void Save()
        {
            State = RecorderState.PreProcessing;
            // Here pre-processing is reported at once, on the calling frame. Moments reports it
            // only after converting its frames over later frames.
            OnPreProcessingDone?.Invoke();
            RenderTexture[] kept = frames.ToArray();
            string filePath = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".gif");
            Thread worker = new Thread(() =>
            {
                using (Image<Rgba32> gif = new Image<Rgba32>(width, height))
                {
                    foreach (RenderTexture frame in kept)
                    {
                        using (Image<Rgba32> picture = new Image<Rgba32>(frame.width, frame.height))
                        {
                            picture.Frames.RootFrame.Metadata.GetGifMetadata().FrameDelay = 100 / framePerSecond;
                            gif.Frames.AddFrame(picture.Frames.RootFrame);
                        }
                    }
                    if (kept.Length > 0) gif.Frames.RemoveFrame(0);
                    Directory.CreateDirectory(Application.persistentDataPath);
                    gif.SaveAsGif(filePath);
                }
                OnFileSaved?.Invoke(Thread.CurrentThread.ManagedThreadId, filePath);
            });
            worker.Start();
            State = RecorderState.Paused;
        }
    }
}

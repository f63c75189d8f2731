// Stand-in for the Unity engine's components, assets and platform calls: they keep the state that
// the game sets, and play, draw and save nothing.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first scene object with a Camera, active or not and with no tag check, unlike
        /// Unity, which returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.scene.Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        // The state it last played.
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        public int width, height;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class Input
    {
        private static int released, releasedThisFrame;

        public static bool GetMouseButtonUp(int button) => (releasedThisFrame & 1 << button) != 0;

        // The host releases a mouse button; the next frame sees it.
        public static void ReleaseMouseButton(int button)
        {
            released |= 1 << button;
        }

        internal static void NextFrame()
        {
            releasedThisFrame = released;
            released = 0;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static bool quitRequested;
        public static string openedURL;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "Game");

        public static void Quit()
        {
            quitRequested = true;
        }

        // There is no browser here: the address is kept.
        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run, and only ints are kept, unlike Unity, which
        /// saves PlayerPrefs to disk.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityStandardAssets.ImageEffects
{
    // Stand-in for the Standard Assets' blur image effect: it keeps its size and renders nothing.
    public class BlurOptimized : UnityEngine.MonoBehaviour
    {
        public float blurSize;
    }
}

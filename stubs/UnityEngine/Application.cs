// Stand-in for the Unity engine (not the real engine): Application, level loading, AsyncOperation, SceneManager, Time.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5,
        WindowsEditor = 7, LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>
        /// Fixed at LinuxPlayer in this stub, unlike Unity, which reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static string identifier { get { return "com.example.motorbike"; } }
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Destroys the objects not kept by DontDestroyOnLoad and raises SceneManager.sceneLoaded, at the end of the frame.</summary>
        public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }

        /// <summary>Progress rises over a few frames; then the level loads and the operation is done.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { m_Level = name };
            EngineHost.loads.Add(op);
            return op;
        }

        /// <summary>
        /// Only logs in this stub, while Unity closes the running player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public class AsyncOperation
    {
        internal string m_Level;
        int m_Frames;

        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal void Step()
        {
            m_Frames++;
            if (m_Frames < 4)
            {
                // Progress goes 0.3, 0.6, 0.9 over the first three frames and the level loads on
                // the fourth, a fixed pace, unlike Unity, where progress follows the real load.
                progress = 0.9f * m_Frames / 3f;
                return;
            }
            EngineHost.loads.Remove(this);
            EngineHost.LoadLevelNow(m_Level);
            progress = 1f;
            isDone = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        static float s_TimeScale = 1f;
        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * s_TimeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = 0f;
            frameCount = 0;
            s_TimeScale = 1f;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Raised after a level has loaded; the host builds that level's objects here.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset() { sceneLoaded = null; }

        internal static void RaiseLoaded(string name)
        {
            sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        }
    }
}

/*
 * Stand-in for the engine's UI, scene and ad services: UnityEngine.UI (Text, Image),
 * UnityEngine.SceneManagement (SceneManager, with the scene builders the host registers),
 * UnityEngine.Advertisements (the video-ad service, which prints where it would show an ad) and
 * UnityEngine.Monetization (only so that its using resolves). Not the engine's code.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount;
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's scene builders, by scene name.</summary>
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady() => initialized;
        public static void Show() => Console.WriteLine("video ad shown");
    }
}

namespace UnityEngine.Monetization
{
    static class NamespaceMarker
    {
    }
}

// Stand-in for Unity's UI and scene manager; SceneManager.Register is the host's part.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public bool raycastTarget = true; }
    public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new();

        public static void Register(int sceneBuildIndex, Action build) => scenes[sceneBuildIndex] = build;

        public static void LoadScene(int sceneBuildIndex)
        {
            // Builds the scene at once; Unity finishes the load next frame.
            Engine.Clear();
            scenes[sceneBuildIndex]();
        }
    }
}

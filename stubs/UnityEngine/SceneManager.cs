// Stand-in for the Unity engine's scene list: the host registers each scene's name with the code
// that builds it, and Application.LoadLevel loads one before the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static string pending;
        internal static int loadedIndex;

        public static void Register(string name, Action build)
        {
            scenes.Add((name, build));
        }

        internal static void LoadPending()
        {
            int index = scenes.FindIndex(s => s.name == pending);
            if (pending != null && index < 0)
            {
                Debug.LogError("Scene '" + pending + "' is not in the build");
            }
            pending = null;
            if (index >= 0)
            {
                Engine.Clear();
                loadedIndex = index;
                Engine.Build(scenes[index].build);
            }
        }
    }
}

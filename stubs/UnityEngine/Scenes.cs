// A stand-in for the Unity engine: the build list of scenes, which the host registers, and loads that
// happen at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static Scene active;
        static int? pending;

        /// <summary>The host adds the scenes in build order.</summary>
        public static void Register(string name, Action build) => buildList.Add((name, build));

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static void LoadScene(string sceneName) => pending = buildList.FindIndex(s => s.name == sceneName);

        internal static void Reset()
        {
            buildList.Clear();
            pending = null;
            active = new Scene { buildIndex = -1 };
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the scene.</summary>
        internal static void LoadPending()
        {
            if (pending is not int index) return;
            pending = null;
            if (index < 0 || index >= buildList.Count)
            {
                Engine.Log($"[error] no scene {index} in the build list");
                return;
            }
            foreach (GameObject go in Engine.objects.Where(o => !o.keep && o.transform.parent == null).ToList())
                Engine.DestroyNow(go);
            active = new Scene { name = buildList[index].name, buildIndex = index };
            Engine.Log("[scene] " + active.name);
            buildList[index].build();
        }
    }
}

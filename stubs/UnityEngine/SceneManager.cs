/*
 * Stands in for the Unity engine's SceneManager. Scenes are engine files that are not here: the
 * host registers a builder under each scene's name, and LoadScene destroys the current scene's
 * objects (their OnDestroy runs) and calls the named builder.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void register_scene(string sceneName, Action builder)
        {
            builders[sceneName] = builder;
        }

        public static void LoadScene(string sceneName)
        {
            Action builder;
            if (!builders.TryGetValue(sceneName, out builder))
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded: it is not registered");
                return;
            }
            Console.WriteLine("scene: " + sceneName);
            foreach (GameObject obj in GameObject.live.ToArray())
            {
                if (obj.transform.parent == null)
                    Object.Destroy(obj);
            }
            builder();
        }
    }
}

/*
 * Stands in for the Unity engine's Resources: assets from the Resources folder beside the game's
 * assembly, by path without extension. .txt gives a TextAsset, .png a Texture2D, .wav an
 * AudioClip and .prefab a blank GameObject named after the file.
 */
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".txt"))
                return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            if (File.Exists(file + ".png"))
                return new Texture2D { name = name };
            if (File.Exists(file + ".wav"))
                return new AudioClip { name = name };
            if (File.Exists(file + ".prefab"))
                return GameObject.asset(name);
            return null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }
}

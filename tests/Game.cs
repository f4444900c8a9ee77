using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the game's saved and static state back to a first launch, and records what it prints.
/// </summary>
static class Game
{
    static Game()
    {
        string data = Path.Combine(Path.GetTempPath(), "ball-runner-tests-" + Environment.ProcessId);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        CacheCenter.cache_hierarchy_init();
        Scenes.register();
    }

    public static void fresh()
    {
        PlayerPrefs.DeleteAll();
        typeof(AppCenterModel).GetField("appHasInited", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        typeof(AppCenterModel).GetField("previous_round_needs_cal", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        CommonVars.user_facebook_id = null;
        UCC.Center().Center_INIT();
    }

    /// <summary>
    /// The materials and the sphere that the portal hands to Road_Metadata and Ball_Metadata.
    /// </summary>
    public static void metadata_models()
    {
        Road_Metadata.m_road = new Material(Shader.Find("Standard"));
        GameObject sphere = new GameObject("sphere_ball_obj");
        sphere.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { new Material(Shader.Find("Standard")) };
        Ball_Metadata.original_sphere_model = sphere;
        Ball_Metadata.original_model_light_model = new Material(Shader.Find("Standard"));
    }

    /// <summary>
    /// Types the example's commands, as a player would, and gives what they print.
    /// </summary>
    public static string play(params string[] commands)
    {
        return output(() =>
        {
            foreach (string command in commands)
            {
                Program.execute(command);
            }
        });
    }

    public static string output(Action action)
    {
        return output(writer => action());
    }

    /// <summary>
    /// The action sees what it has printed so far.
    /// </summary>
    public static string output(Action<StringWriter> action)
    {
        StringWriter writer = new StringWriter();
        TextWriter previous = Console.Out;
        Console.SetOut(writer);
        try
        {
            action(writer);
        }
        finally
        {
            Console.SetOut(previous);
        }
        return writer.ToString();
    }
}

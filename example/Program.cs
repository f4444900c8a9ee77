/*
 * Plays the host of the game's scripts: the engine, which launches them, loads the scenes and runs
 * the frames, and the native Android UI, whose callbacks and the player's taps and contacts are
 * typed on standard input, one command a line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game's scripts, then reads standard input to its end, one command a line. launch runs
/// the engine's start-up methods, registers the built scenes and loads portal. execute splits each
/// later line and hands it to run. run turns it into engine actions: passing frames, messages to
/// active objects, input, a contact for the ball's trigger, a printout or a scene load. A bad
/// command prints an error or the usage text, and the loop goes on.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed when a command is unknown, has too few words or has a number that does not parse.
    /// </summary>
    const string usage = "commands: frames N | send OBJECT METHOD [ARG] | click | key up|down N"
        + " | touch TAG [ARG] | show OBJECT | scene NAME";

    public static void Main()
    {
        launch();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // When input comes from a file or a pipe, the command is echoed so the output shows
            // which command each reply belongs to.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            execute(line);
        }
    }

    public static void launch()
    {
        Engine.launch(typeof(PortalManager).Assembly);
        // Scenes must be registered before any LoadScene names them.
        Scenes.register();
        SceneManager.LoadScene("portal");
    }

    public static void execute(string line)
    {
        // A line splits into at most four words, and the fourth keeps the rest of the line, spaces
        // and all: "send portal say hello there" gives the argument "hello there".
        string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            run(words);
        }
        catch (TargetInvocationException e)
        {
            // A game method called by reflection threw, so its own message is shown and not the
            // wrapper's.
            Console.WriteLine("error: " + e.InnerException.Message);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // FormatException comes from int.Parse or an unknown command, and
            // IndexOutOfRangeException from a command with too few words.
            Console.WriteLine(usage);
        }
    }

    static void run(string[] words)
    {
        switch (words[0])
        {
            case "frames":
                // Frames pass in real time, 60 a second as on a phone, so a request has time to return.
                for (int i = int.Parse(words[1]); i > 0; i--)
                {
                    Engine.frame();
                    // 1000 / 60 is integer division, so each frame sleeps 16 ms.
                    Thread.Sleep(1000 / 60);
                }
                break;
            case "send":
                // The argument goes as a string, or as null when absent, and SendMessage passes it
                // only to a method that takes a parameter.
                active(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "click":
                // The press lasts for the next frame only, because the engine clears it at the end
                // of every frame.
                Input.press_mouse_button(0);
                break;
            case "key":
                // Any direction word other than "up" holds the down arrow, and the key reads as
                // held for the next N frames.
                Input.hold_key(words[1] == "up" ? KeyCode.UpArrow : KeyCode.DownArrow, int.Parse(words[2]));
                break;
            case "touch":
                // Without an argument the tag gets "". The Barrier, barrier_index and SDoor cases
                // cannot parse that, so they print the usage.
                active("ball").SendMessage("OnTriggerEnter", contact(words[1], words.Length > 2 ? words[2] : ""));
                break;
            case "show":
                // Unlike send, show also finds inactive objects.
                show(find(words[1]));
                break;
            case "scene":
                SceneManager.LoadScene(words[1]);
                break;
            default:
                throw new FormatException();
        }
    }

    // As the native UI's UnitySendMessage and the physics engine do, only active objects are met.
    static GameObject active(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (obj == null)
            throw new ArgumentException("no active object " + name);
        return obj;
    }

    static GameObject find(string name)
    {
        // live holds inactive objects too, and the first one with the name wins.
        GameObject obj = GameObject.live.Find(o => o.name == name);
        if (obj == null)
            throw new ArgumentException("no object " + name);
        return obj;
    }

    /// <summary>
    /// A new object with that tag, and its collider for the ball's trigger to meet.
    /// </summary>
    static Collider contact(string tag, string arg)
    {
        // The command's word is both the name and the tag. Any tag not listed below gets only the
        // collider.
        GameObject obj = new GameObject(tag) { tag = tag };
        switch (tag)
        {
            case "Barrier":
            case "barrier_index":
                GameObject barrier = new GameObject("barrier");
                // For both barrier tags the index sits on a parent object named barrier, not on
                // the tagged object itself.
                barrier.AddComponent<BarrierPtObj>().barrier_index = int.Parse(arg);
                obj.transform.parent = barrier.transform;
                break;
            case "SDoor":
                obj.AddComponent<SDoorPt>().doorType = (SDoorType)int.Parse(arg);
                break;
            case "friend_portrait":
                FriendPortraitInfo info = obj.AddComponent<FriendPortraitInfo>();
                // "Ann,Bob" gives name_list [Ann, Bob] and isMultiple true, while friend_name
                // keeps the whole "Ann,Bob".
                info.name_list = new List<string>(arg.Split(','));
                info.isMultiple = info.name_list.Count > 1;
                info.friend_name = arg;
                break;
        }
        return obj.AddComponent<Collider>();
    }

    static void show(GameObject obj)
    {
        Console.WriteLine(obj.name + ": active " + obj.activeSelf + ", position " + obj.transform.position
            + ", rotation " + obj.transform.rotation);
        Text text = obj.GetComponent<Text>();
        if (text)
            Console.WriteLine("  text \"" + text.text + "\" at " + text.rectTransform.anchoredPosition);
        Renderer renderer = obj.GetComponent<Renderer>();
        if (renderer)
        {
            foreach (Material m in renderer.sharedMaterials)
            {
                Console.Write("  material " + m.name + ": colour " + m.color + ", texture "
                    + (m.mainTexture ? m.mainTexture.name : "none"));
                foreach (KeyValuePair<int, float> f in m.floats)
                {
                    // Floats print in invariant culture with up to three decimals: 0.5 prints as
                    // 0.5 and 1.23456 as 1.235.
                    Console.Write(", " + Shader.property_name(f.Key) + " " + f.Value.ToString("0.###", CultureInfo.InvariantCulture));
                }
                Console.WriteLine();
            }
        }
        Rigidbody body = obj.GetComponent<Rigidbody>();
        if (body)
            Console.WriteLine("  angular velocity " + body.angularVelocity);
        // The lane and the barrier count are the run's shared state in CommonVars, not fields of
        // this object.
        if (obj.GetComponent<mmm>())
            Console.WriteLine("  distance " + obj.GetComponent<mmm>().current_distance.ToString("0.00", CultureInfo.InvariantCulture)
                + ", lane " + CommonVars.player_pos_flag + ", barrier passed " + CommonVars.current_barrier_pass_index);
    }
}

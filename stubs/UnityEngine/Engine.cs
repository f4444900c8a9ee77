/*
 * Stands in for the Unity engine's player loop, which the host drives: launch runs the
 * [RuntimeInitializeOnLoadMethod] methods, and frame runs one frame of 1/60 s: Start before an
 * active behaviour's first Update, then Update, then the due Invoke timers and the coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static void launch(Assembly game)
        {
            foreach (Type type in game.GetTypes())
            {
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null)
                        m.Invoke(null, null);
                }
            }
        }

        public static void frame()
        {
            foreach (MonoBehaviour b in behaviours())
            {
                if (!b.started && b && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.call("Start");
                }
            }
            foreach (MonoBehaviour b in behaviours())
            {
                if (b.started && b && b.enabled && b.gameObject.activeInHierarchy)
                    b.call("Update");
            }

            Time.time += Time.deltaTime;
            // Invoke timers fire on inactive objects too, as the engine's do.
            foreach (MonoBehaviour b in behaviours())
            {
                foreach (KeyValuePair<float, string> due in b.invokes.ToArray())
                {
                    if (due.Key > Time.time || !b)
                        continue;
                    b.invokes.Remove(due);
                    b.call(due.Value);
                }
                foreach (Stack<IEnumerator> stack in b.coroutines.ToArray())
                {
                    if (b)
                        b.step(stack);
                }
            }
            Input.end_frame();
        }

        static List<MonoBehaviour> behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject obj in GameObject.live.ToArray())
            {
                foreach (Component c in obj.components.ToArray())
                {
                    if (c is MonoBehaviour)
                        list.Add((MonoBehaviour)c);
                }
            }
            return list;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }

    public static class Time
    {
        public const float deltaTime = 1f / 60f;
        public static float time;
    }
}

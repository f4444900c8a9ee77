/*
 * Stands in for the Unity engine's MonoBehaviour: a script whose Start, Update and OnDestroy the
 * engine calls, with Invoke timers and coroutines that the frame loop runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();
        internal List<Stack<IEnumerator>> coroutines = new List<Stack<IEnumerator>>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
        }

        /// <summary>
        /// Runs the coroutine to its first yield now; the frame loop resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Stack<IEnumerator> stack = new Stack<IEnumerator>();
            stack.Push(routine);
            coroutines.Add(stack);
            step(stack);
            return new Coroutine();
        }

        internal static MethodInfo find_method(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (m != null)
                    return m;
            }
            return null;
        }

        internal void call(string name)
        {
            MethodInfo m = find_method(GetType(), name);
            if (m != null)
                m.Invoke(this, null);
        }

        /// <summary>
        /// Moves the coroutine on unless what it yielded is not done yet.
        /// </summary>
        internal void step(Stack<IEnumerator> stack)
        {
            while (stack.Count > 0)
            {
                WWW waiting = stack.Peek().Current as WWW;
                if (waiting != null && !waiting.isDone)
                    return;
                if (!stack.Peek().MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                IEnumerator nested = stack.Peek().Current as IEnumerator;
                if (nested == null)
                    return;
                stack.Push(nested);
            }
            coroutines.Remove(stack);
        }

        internal override Component copy()
        {
            MonoBehaviour c = (MonoBehaviour)base.copy();
            c.started = false;
            c.invokes = new List<KeyValuePair<float, string>>();
            c.coroutines = new List<Stack<IEnumerator>>();
            return c;
        }

        internal override void destroy()
        {
            base.destroy();
            call("OnDestroy");
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
    }
}

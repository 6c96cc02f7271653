// Stand-in for the Unity engine's player loop: Engine.Run plays frames of 0.02 s of real time,
// delivering the Android side's messages, calling Start and Update, and running due Invokes and
// coroutines on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        const float FrameTime = 0.02f;
        internal static double clock;
        internal static double realTime;
        internal static int frame;
        internal static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly Queue<string[]> messages = new Queue<string[]>();

        /// <summary>Plays frames until that much real time has passed or Application.Quit was called.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !quit; n--)
                PlayFrame();
        }

        /// <summary>Starts a new player: no objects, timers, messages, saved prefs or loaded scene.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToArray())
                o.Destroy();
            routines.Clear();
            messages.Clear();
            PlayerPrefs.ints.Clear();
            SceneManager.Reset();
            clock = realTime = frame = 0;
            quit = false;
            Time.timeScale = 1;
        }

        static void PlayFrame()
        {
            frame++;
            Time.unscaledDeltaTime = FrameTime;
            // Every frame here lasts exactly 0.02 s, scaled by timeScale; in Unity, deltaTime
            // follows the real length of each frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            realTime += FrameTime;
            clock += Time.deltaTime;
            for (int n = messages.Count; n > 0; n--)
            {
                var m = messages.Dequeue();
                GameObject.Find(m[0])?.SendMessage(m[1], m[2]);
            }
            foreach (var c in objects.SelectMany(o => o.components).ToArray())
            {
                if (!c.gameObject.activeInHierarchy)
                    continue;
                if (!c.started)
                {
                    c.started = true;
                    c.Call("Start");
                }
                if (c.gameObject.activeInHierarchy)
                    c.Call("Update");
            }
            foreach (var r in routines.ToArray())
                if (r.wakeFrame <= frame && r.wakeAt <= clock + 1e-4)
                    r.Step();
            routines.RemoveAll(r => r.done);
        }

        internal static void Start(MonoBehaviour owner, IEnumerator routine, string invoke)
        {
            var r = new Routine { owner = owner, invoke = invoke };
            r.stack.Push(routine);
            routines.Add(r);
            r.Step();
        }

        internal static void Stop(MonoBehaviour owner, Func<string, bool> which)
        {
            foreach (var r in routines)
                if (ReferenceEquals(r.owner, owner) && which(r.invoke))
                    r.done = true;
        }

        internal static Type FindType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
        }
    }

    /// <summary>A coroutine, or an Invoke (named by invoke), with the nested coroutines it waits on.</summary>
    class Routine
    {
        internal MonoBehaviour owner;
        internal string invoke;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double wakeAt;
        internal int wakeFrame;
        internal bool done;

        internal void Step()
        {
            while (!done && owner != null && stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wakeFrame = Engine.frame + 1;
                wakeAt = top.Current is WaitForSeconds w ? Engine.clock + w.seconds : 0;
                return;
            }
            done = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }
}

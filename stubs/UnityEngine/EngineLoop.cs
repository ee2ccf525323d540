// Stand-in for the Unity engine's player loop, Time and Input: the host runs the game frame by frame on a game clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static double clock;
        internal static int frame;

        // Host API: the live root objects in creation order, for printing the screen.
        public static IReadOnlyList<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();

        // Host API: one frame: Starts (by execution order, stable), FixedUpdate, Update, coroutines, tweens, end-of-frame coroutines, destroys.
        public static void Frame(float deltaTime)
        {
            frame++;
            clock += deltaTime;
            Time.deltaTime = deltaTime;
            Input.BeginFrame();
            // only a Start can make another script live, so without a pending one there is nothing to sort
            if (behaviours.Exists(b => b.live && !b.started))
            {
                foreach (var behaviour in behaviours.ToArray().OrderBy(b => b.GetType().GetCustomAttribute<DefaultExecutionOrderAttribute>()?.order ?? 0))
                {
                    if (behaviour.live && !behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Send("Start");
                    }
                }
            }
            SendToStarted("FixedUpdate");
            SendToStarted("Update");
            Resume(false);
            DOTween.Update(deltaTime);
            Resume(true);
            while (doomed.Count > 0)
            {
                var obj = doomed[0];
                doomed.RemoveAt(0);
                Object.DestroyNow(obj);
            }
            Input.EndFrame();
        }

        // Host API: runs frames of frameTime until that much game time has passed.
        public static void Run(float seconds, float frameTime = 0.02f)
        {
            double end = clock + seconds;
            while (end - clock > 1e-6)
                Frame((float)Math.Min(frameTime, end - clock));
        }

        // Host API: calls the named method (any access level) with the argument on every active and enabled MonoBehaviour.
        public static void Broadcast(string method, object argument)
        {
            foreach (var behaviour in behaviours.ToArray())
                if (behaviour is MonoBehaviour && behaviour.isActiveAndEnabled)
                    behaviour.Send(method, argument);
        }

        static void SendToStarted(string method)
        {
            foreach (var behaviour in behaviours.ToArray())
                if (behaviour.live && behaviour.started)
                    behaviour.Send(method);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var coroutine in coroutines.ToArray())
                if (coroutine.Ready(endOfFrame))
                    coroutine.Step();
            coroutines.RemoveAll(c => c.done);
        }
    }

    public static class Time
    {
        public static float time => (float)EngineLoop.clock;

        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // Host API: makes GetKeyDown(key) true during the next Frame only.
        public static void PressKey(KeyCode key) => pressed.Add(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame() => down.Clear();
    }
}

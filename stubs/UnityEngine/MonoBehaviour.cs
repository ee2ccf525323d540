// Stand-in for the Unity engine's MonoBehaviour and coroutines (Coroutine, WaitForSeconds, WaitForEndOfFrame), run by EngineLoop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineLoop.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        public void StopAllCoroutines()
        {
            foreach (var coroutine in EngineLoop.coroutines)
                if (coroutine.owner == this)
                    coroutine.done = true;
        }

        internal override void Refresh(bool dying = false)
        {
            base.Refresh(dying);
            if (dying || !gameObject.activeInHierarchy)
                StopAllCoroutines();
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object wait;
        int yieldFrame;
        double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// A yielded IEnumerator isn't run here; it only waits one frame, while Unity runs it as a
        /// nested coroutine and resumes only when it finishes.
        /// </summary>
        internal bool Ready(bool endOfFrame) =>
            !done && (wait is WaitForEndOfFrame
                ? endOfFrame
                : !endOfFrame && EngineLoop.frame > yieldFrame && EngineLoop.clock >= resumeAt && !(wait is Coroutine other && !other.done));

        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            wait = routine.Current;
            yieldFrame = EngineLoop.frame;
            resumeAt = wait is WaitForSeconds seconds ? EngineLoop.clock + seconds.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame
    {
    }
}

// Stand-in for the DOTween library's tweens and sequences: our own small implementation, moved by EngineLoop.Frame on the game clock.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    // OutQuad is the library's default ease for tweens; sequences default to Linear.
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        OutCubic,
        InOutExpo,
        InOutFlash
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        // Lets a time that float sums left a hair short of a loop's end still reach it.
        const float Tolerance = 1e-5f;

        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onStepComplete;
        internal Sequence parent;
        internal bool killed;
        bool started, complete;
        int completedLoops;

        protected Tween() => DOTween.tweens.Add(this);

        public bool IsActive() => !killed;

        public void Kill() => killed = true;

        // Moves to the given time since the tween began, its delay included, firing the callbacks of the loops passed.
        internal void Goto(float time)
        {
            float t = time - delay;
            if (killed || complete || t < -Tolerance)
                return;
            Start();
            while (true)
            {
                float loopEnd = (completedLoops + 1) * duration;
                if (t < loopEnd - Tolerance)
                {
                    Render((t - completedLoops * duration) / duration);
                    return;
                }
                Render(1);
                completedLoops++;
                onStepComplete?.Invoke();
                if (loops >= 0 && completedLoops >= loops)
                {
                    complete = true;
                    killed = parent == null;
                    onComplete?.Invoke();
                    return;
                }
                Restart();
                if (duration <= 0 || killed)
                    return;
            }
        }

        internal void Rewind()
        {
            complete = false;
            completedLoops = 0;
            if (started)
                Render(0);
        }

        internal abstract void Apply(float t);

        internal virtual void Begin()
        {
        }

        internal virtual void Restart()
        {
        }

        void Start()
        {
            if (started)
                return;
            started = true;
            Begin();
        }

        void Render(float t) => Apply(Curve(loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? 1 - t : t));

        float Curve(float t) => ease switch
        {
            Ease.InQuad => t * t,
            Ease.OutQuad => t * (2 - t),
            Ease.OutCubic => 1 - (1 - t) * (1 - t) * (1 - t),
            Ease.InOutExpo => t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2,
            // Our flash: reaches the end value, flashes back to the start and ends on the end value.
            Ease.InOutFlash => (1 - (float)Math.Cos(3 * Math.PI * t)) / 2,
            _ => t
        };
    }

    public sealed class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin() => begin?.Invoke();

        internal override void Apply(float t) => apply?.Invoke(t);
    }

    // Its children are moved by its own timeline, not on their own; a new loop replays them from their start values.
    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> children = new List<(Tween, float)>();

        internal Sequence() => ease = Ease.Linear;

        public Sequence Append(Tween tween)
        {
            tween.parent = this;
            children.Add((tween, duration));
            duration += tween.delay + tween.duration * Math.Max(tween.loops, 1);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Apply(float t)
        {
            foreach (var (tween, at) in children.ToArray())
                if (t * duration >= at)
                    tween.Goto(t * duration - at);
        }

        internal override void Restart()
        {
            for (int i = children.Count - 1; i >= 0; i--)
                children[i].tween.Rewind();
        }
    }
}

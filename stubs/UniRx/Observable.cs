// Stand-in for the UniRx library, handing on to System.Reactive: Observable factories (frame-loop timers) and operators.
extern alias rx;
using System;
using UnityEngine;
using Rx = rx::System.Reactive.Linq.Observable;

namespace UniRx
{
    public enum FrameCountType { Update, FixedUpdate, EndOfFrame }

    public static class Observable
    {
        // Float sums of deltaTime fall a hair short (50 * 0.02f < 1), so allow a small slack.
        const double Slack = 1e-4;

        // --- timers on the Unity frame loop (FrameLoop.Updated), scaled time: paused at timeScale 0 ---

        public static IObservable<long> Timer(TimeSpan dueTime) => TimerCore(dueTime.TotalSeconds, -1);

        // Fires in the frame Time.frameCount reaches (frame at subscription) + dueTimeFrameCount.
        public static IObservable<long> TimerFrame(int dueTimeFrameCount, FrameCountType frameCountType = FrameCountType.Update)
            => TimerFrameCore(dueTimeFrameCount);

        static IObservable<long> TimerCore(double due, double period) => Rx.Create<long>(o =>
        {
            double elapsed = 0, next = Math.Max(0, due);
            long n = 0;
            return FrameHook.Add(() =>
            {
                elapsed += Time.deltaTime;
                if (elapsed + Slack < next) return false;
                o.OnNext(n++);
                if (period < 0) { o.OnCompleted(); return true; }
                next = period > 0 ? next + period : elapsed;
                return false;
            });
        });

        static IObservable<long> TimerFrameCore(int due) => Rx.Create<long>(o =>
        {
            long next = Time.frameCount + Math.Max(0, due);
            return FrameHook.Add(() =>
            {
                if (Time.frameCount < next) return false;
                o.OnNext(0);
                o.OnCompleted();
                return true;
            });
        });

        // --- operators ---

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);
        public static IObservable<T> Take<T>(this IObservable<T> source, int count) => Rx.Take(source, count);
    }

    // Runs callbacks once per frame on UnityEngine.FrameLoop.Updated; a callback returning true is removed.
    static class FrameHook
    {
        public static IDisposable Add(Func<bool> tick)
        {
            Action handler = null;
            bool done = false;
            handler = () =>
            {
                if (done) return;
                try { done = tick(); }
                catch
                {
                    // The frame loop logs it (like Unity) and goes on; this timer stops.
                    FrameLoop.Updated -= handler;
                    done = true;
                    throw;
                }
                if (done) FrameLoop.Updated -= handler;
            };
            FrameLoop.Updated += handler;
            return new Unhook(() => { done = true; FrameLoop.Updated -= handler; });
        }

        sealed class Unhook : IDisposable
        {
            Action action;
            public Unhook(Action action) { this.action = action; }
            public void Dispose() { action?.Invoke(); action = null; }
        }
    }
}

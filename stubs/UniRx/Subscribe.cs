// Stand-in for the UniRx library, handing on to System.Reactive: Subscribe with delegates, DisposeWith(GameObject).
extern alias rx;
using System;
using System.Collections.Generic;
using UnityEngine;
using RxSubscribe = rx::System.ObservableExtensions;

namespace UniRx
{
    // The game project compiles only against UniRx (System.Reactive is compile-private in Stubs.csproj),
    // so these are the only Subscribe(Action<T>) extensions it sees.
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => RxSubscribe.Subscribe(source, onNext);
    }

    public static class DisposableExtensions
    {
        // Disposes when the GameObject is destroyed (at once if it already is).
        public static IDisposable DisposeWith(this IDisposable disposable, GameObject gameObject)
        {
            if (gameObject == null) { disposable.Dispose(); return disposable; }
            var holder = gameObject.GetComponent<DisposeOnDestroy>();
            if (holder == null)
            {
                holder = gameObject.AddComponent<DisposeOnDestroy>();
                // An object that never got active gets no OnDestroy, so watch it each frame until it wakes.
                if (!holder.awake)
                    FrameHook.Add(() =>
                    {
                        if (holder == null) { holder.DisposeAll(); return true; }
                        return holder.awake;
                    });
            }
            holder.disposables.Add(disposable);
            return disposable;
        }

    }

    // Added by DisposeWith; disposes its list when its GameObject is destroyed.
    public class DisposeOnDestroy : MonoBehaviour
    {
        internal readonly List<IDisposable> disposables = new List<IDisposable>();

        internal bool awake;

        void Awake() { awake = true; }

        void OnDestroy() { DisposeAll(); }

        internal void DisposeAll()
        {
            var list = disposables.ToArray();
            disposables.Clear();
            foreach (var d in list) d.Dispose();
        }
    }
}

// Stand-in helper for uFrame 1.x observables: a plain subject (the Rx subjects behind uFrame's properties and events).
using System;
using System.Collections.Generic;

namespace uFrame.MVVM
{
    // Observers are notified in subscription order, from a snapshot taken when OnNext starts (as Rx).
    internal class UfSubject<T> : IObservable<T>, IObserver<T>
    {
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observers.Add(observer);
            return new UfSubscription(() => observers.Remove(observer));
        }

        public void OnNext(T value)
        {
            foreach (var o in observers.ToArray()) o.OnNext(value);
        }

        public void OnError(Exception error) { }
        public void OnCompleted() { }
    }

    internal class UfSubscription : IDisposable
    {
        Action dispose;
        public UfSubscription(Action dispose) { this.dispose = dispose; }
        public void Dispose() { var d = dispose; dispose = null; d?.Invoke(); }
    }

    internal class UfCompositeDisposable : IDisposable
    {
        readonly List<IDisposable> items = new List<IDisposable>();
        public void Add(IDisposable d) => items.Add(d);
        public void Dispose() { foreach (var d in items.ToArray()) d.Dispose(); items.Clear(); }
    }
}

// Stand-in for the UniRx library, handing on to System.Reactive: Unit, Subject, CompositeDisposable, Disposable.
extern alias rx;
using System;
using System.Collections;
using System.Collections.Generic;
using RxDisposables = rx::System.Reactive.Disposables;

namespace UniRx
{
    public struct Unit : IEquatable<Unit>
    {
        public static readonly Unit Default = new Unit();
        public bool Equals(Unit other) => true;
        public override bool Equals(object obj) => obj is Unit;
        public override int GetHashCode() => 0;
        public override string ToString() => "()";
        public static bool operator ==(Unit a, Unit b) => true;
        public static bool operator !=(Unit a, Unit b) => false;
    }

    // Only BCL interfaces on the public surface, so callers need no System.Reactive reference.
    public class Subject<T> : IObserver<T>, IObservable<T>, IDisposable
    {
        readonly rx::System.Reactive.Subjects.Subject<T> inner = new rx::System.Reactive.Subjects.Subject<T>();
        public void OnNext(T value) => inner.OnNext(value);
        public void OnError(Exception error) => inner.OnError(error);
        public void OnCompleted() => inner.OnCompleted();
        public IDisposable Subscribe(IObserver<T> observer) => inner.Subscribe(observer);
        public void Dispose() => inner.Dispose();
    }

    public class CompositeDisposable : ICollection<IDisposable>, IDisposable
    {
        readonly RxDisposables.CompositeDisposable inner = new RxDisposables.CompositeDisposable();
        public int Count => inner.Count;
        public bool IsReadOnly => false;
        public void Add(IDisposable item) => inner.Add(item);
        public bool Remove(IDisposable item) => inner.Remove(item);
        public void Clear() => inner.Clear();
        public bool Contains(IDisposable item) => inner.Contains(item);
        public void CopyTo(IDisposable[] array, int arrayIndex) => inner.CopyTo(array, arrayIndex);
        public void Dispose() => inner.Dispose();
        public IEnumerator<IDisposable> GetEnumerator() => inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class Disposable
    {
        public static readonly IDisposable Empty = RxDisposables.Disposable.Empty;
        public static IDisposable Create(Action dispose) => RxDisposables.Disposable.Create(dispose);
    }
}

// The game's files import these Rx.NET namespaces without using anything from them; the game project
// does not compile against System.Reactive, so each needs one (internal) type here to exist.
namespace System.Reactive { internal static class NamespacePlaceholder { } }
namespace System.Reactive.Linq { internal static class NamespacePlaceholder { } }
namespace System.Reactive.Subjects { internal static class NamespacePlaceholder { } }

// Stand-in for uFrame 1.x view models (uFrame.MVVM): ViewModel, P<T>, computed properties, Signal<T>, ModelCollection<T>.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using uFrame.Kernel;

namespace uFrame.MVVM
{
    public class ViewModel : IDisposable
    {
        string _identifier;
        readonly List<IDisposable> disposables = new List<IDisposable>();

        // Bind() runs once here: every P, collection and signal is made in Bind.
        public ViewModel(IEventAggregator aggregator)
        {
            Aggregator = aggregator ?? uFrameKernel.EventAggregator;
            Bind();
        }

        public ViewModel() : this(null) { }

        public IEventAggregator Aggregator { get; set; }

        public virtual string Identifier
        {
            get { return _identifier ?? (_identifier = Guid.NewGuid().ToString()); }
            set { _identifier = value; }
        }

        public virtual void Bind() { }

        public virtual void Read(ISerializerStream stream)
        {
            var id = stream.DeserializeString("Identifier");
            if (id != null) Identifier = id;
        }
        public virtual void Write(ISerializerStream stream) { stream.SerializeString("Identifier", Identifier); }

        protected virtual void FillCommands(List<ViewModelCommandInfo> list) { }
        protected virtual void FillProperties(List<ViewModelPropertyInfo> list) { }

        public void Publish(object evt) => Aggregator.Publish(evt);

        public IDisposable AddBinding(IDisposable d) { disposables.Add(d); return d; }

        public virtual void Dispose()
        {
            foreach (var d in disposables.ToArray()) d.Dispose();
            disposables.Clear();
        }

        public override string ToString() => GetType().Name + " " + _identifier;
    }

    public interface IObservableProperty
    {
        IDisposable SubscribeObject(Action<object> onChange);
    }

    // Every set notifies (equal value or not); Subscribe does not replay the current value.
    public class P<T> : IObservable<T>, IObservableProperty
    {
        readonly UniRx.Subject<T> subject = new UniRx.Subject<T>();
        T _value;

        public P() { }
        public P(T value) { _value = value; }
        /// <summary>
        /// The owner and property name are ignored in this stub, whereas uFrame's P&lt;T&gt; keeps
        /// them as its owner and property name.
        /// </summary>
        public P(ViewModel owner, string propertyName) { }

        public T LastValue { get; private set; }

        public virtual T Value
        {
            get { return _value; }
            set { LastValue = _value; _value = value; subject.OnNext(value); }
        }

        protected void SetValueSilently(T value) { _value = value; }

        public IDisposable Subscribe(IObserver<T> observer) => subject.Subscribe(observer);

        IDisposable IObservableProperty.SubscribeObject(Action<object> onChange)
            => subject.Subscribe(new AnonymousObserver<T>(v => onChange(v)));

        // Only sets that change the value.
        public IObservable<T> ChangedObservable => new AnonymousObservable<T>(o =>
            subject.Subscribe(new AnonymousObserver<T>(v => { if (!EqualityComparer<T>.Default.Equals(LastValue, v)) o.OnNext(v); })));

        // Recomputes Value whenever a dependency is set; does not evaluate at once.
        public IDisposable ToComputed(Func<T> action, params IObservableProperty[] properties)
        {
            var all = new UniRx.CompositeDisposable();
            foreach (var p in properties)
                if (p != null) all.Add(p.SubscribeObject(_ => Value = action()));
            return all;
        }

        public override string ToString() => Value == null ? "" : Value.ToString();
    }

    public class ViewModelCommand
    {
        public ViewModel Sender { get; set; }
    }

    // OnNext sets Sender to the owning view model, runs Action (the controller's handler), then
    // notifies the subscribers.
    public class Signal<T> : IObservable<T>
    {
        readonly UniRx.Subject<T> subject = new UniRx.Subject<T>();

        public Signal(ViewModel viewModel) { ViewModel = viewModel; }
        public Signal(ViewModel viewModel, Action<T> action) { ViewModel = viewModel; Action = action; }

        public ViewModel ViewModel { get; }
        public Action<T> Action { get; set; }

        public void OnNext(T value)
        {
            if (value is ViewModelCommand cmd) cmd.Sender = ViewModel;
            Action?.Invoke(value);
            subject.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<T> observer) => subject.Subscribe(observer);
    }

    public enum CollectionChange { Add, Remove, Reset }

    // A list whose changes are observable; Clear reports every removed item.
    public class ModelCollection<T> : Collection<T>, IObservableProperty
    {
        readonly UniRx.Subject<(CollectionChange, T)> changes = new UniRx.Subject<(CollectionChange, T)>();

        public ModelCollection() { }
        public ModelCollection(ViewModel owner, string propertyName) { }


        public IObservable<(CollectionChange, T)> Changes => changes;

        public void AddRange(IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var i in new List<T>(items)) Add(i);
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); changes.OnNext((CollectionChange.Add, item)); }
        protected override void RemoveItem(int index) { var item = this[index]; base.RemoveItem(index); changes.OnNext((CollectionChange.Remove, item)); }
        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            changes.OnNext((CollectionChange.Remove, old));
            changes.OnNext((CollectionChange.Add, item));
        }
        protected override void ClearItems()
        {
            var old = new List<T>(this);
            base.ClearItems();
            foreach (var item in old) changes.OnNext((CollectionChange.Remove, item));
        }

        IDisposable IObservableProperty.SubscribeObject(Action<object> onChange)
            => changes.Subscribe(new AnonymousObserver<(CollectionChange, T)>(_ => onChange(this)));
    }

    public class ViewModelCommandInfo
    {
        public ViewModelCommandInfo(string name, object signal) { }
        public Type ParameterType { get; set; }
    }

    public class ViewModelPropertyInfo
    {
        public ViewModelPropertyInfo(object property, bool isElementProperty, bool isCollectionProperty, bool isEnum, bool isComputed) { }
    }

    internal class AnonymousObserver<T> : IObserver<T>
    {
        readonly Action<T> onNext;
        public AnonymousObserver(Action<T> onNext) { this.onNext = onNext; }
        public void OnNext(T value) => onNext(value);
        public void OnError(Exception error) { }
        public void OnCompleted() { }
    }

    internal class AnonymousObservable<T> : IObservable<T>
    {
        readonly Func<IObserver<T>, IDisposable> subscribe;
        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
        public IDisposable Subscribe(IObserver<T> observer) => subscribe(observer);
    }

    public static class ViewModelExtensions
    {
        // Disposed together with the view model.
        public static IDisposable DisposeWith(this IDisposable disposable, ViewModel viewModel)
        {
            viewModel.AddBinding(disposable);
            return disposable;
        }

        // The view model of the ViewBase on this object (null when there is none yet).
        public static T GetViewModel<T>(this UnityEngine.Component component) where T : ViewModel
        {
            var view = component == null ? null : component.GetComponent<ViewBase>();
            return view == null ? null : view.ViewModelObject as T;
        }
    }
}

// Stand-in for uFrame 1.x views (uFrame.MVVM, .Services, .Bindings): ViewBase, ViewComponent, ViewService.FetchViewModel, ViewBindings.
using System;
using System.Collections.Generic;
using uFrame.Kernel;
using uFrame.MVVM.Services;
using UnityEngine;

namespace uFrame.MVVM
{
    // At KernelLoaded the view fetches its view model (ViewService.FetchViewModel) and binds it.
    // Setting ViewModelObject unbinds the old model and binds the new one (no InitializeViewModel).
    public class ViewBase : uFrameComponent
    {
        ViewModel _viewModel;
        string _identifier;
        readonly List<IDisposable> bindings = new List<IDisposable>();

        public virtual string DefaultIdentifier => null;
        public virtual Type ViewModelType => typeof(ViewModel);

        // The identifier the view model is fetched/registered under (DefaultIdentifier unless set).
        public string Identifier { get => _identifier ?? DefaultIdentifier; set => _identifier = value; }

        public bool IsBound { get; private set; }

        public ViewModel ViewModelObject
        {
            get { return _viewModel; }
            set
            {
                if (IsBound) Unbind();
                _viewModel = value;
                if (value != null) BindNow();
            }
        }

        protected virtual void InitializeViewModel(ViewModel model) { }
        internal void RunInitializeViewModel(ViewModel model) => InitializeViewModel(model);
        internal void SetViewModelSilently(ViewModel model) => _viewModel = model;

        public virtual void Bind() { }

        public virtual void Unbind()
        {
            foreach (var b in bindings.ToArray()) b.Dispose();
            bindings.Clear();
            IsBound = false;
        }

        void BindNow()
        {
            IsBound = true;
            Bind();
        }

        public IDisposable AddBinding(IDisposable binding)
        {
            bindings.Add(binding);
            return binding;
        }

        // The binding helpers as members, so `this.BindProperty(...)` works whatever the file imports.
        public IDisposable BindProperty<T>(P<T> property, Action<T> changed, bool onlyWhenChanged = true)
            => Bindings.ViewBindings.BindProperty(this, property, changed, onlyWhenChanged);
        public IDisposable BindStateProperty<T>(P<T> property, Action<T> changed, bool onlyWhenChanged = true)
            => Bindings.ViewBindings.BindProperty(this, property, changed, onlyWhenChanged);
        public IDisposable BindCommandExecuted<T>(Signal<T> signal, Action<T> executed)
            => Bindings.ViewBindings.BindCommandExecuted(this, signal, executed);
        public IDisposable BindCollection<T>(ModelCollection<T> collection, Action<T> onAdd, Action<T> onRemove, bool immediate = true)
            => Bindings.ViewBindings.BindCollection(this, collection, onAdd, onRemove, immediate);

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            if (_viewModel == null) _viewModel = ViewService.FetchViewModel(this);
            if (_viewModel != null && !IsBound) BindNow();
        }

        public virtual void Update() { }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (IsBound) Unbind();
        }
    }

    // A component that sits beside a view.
    public class ViewComponent : uFrameComponent
    {
        public ViewBase View => GetComponent<ViewBase>();
    }
}

namespace uFrame.MVVM.Services
{
    public class ViewService
    {
        // The view's model: the one registered under (ViewModelType, Identifier or DefaultIdentifier);
        // else a new one through the controller, registered under that identifier, and only then
        // initialized from the view (InitializeViewModel). A view without identifier gets its own model.
        public static ViewModel FetchViewModel(ViewBase view)
        {
            if (view == null) return null;
            if (view.ViewModelObject != null) return view.ViewModelObject;
            var container = uFrameKernel.Container;
            var type = view.ViewModelType;
            var id = view.Identifier;
            ViewModel vm = id == null ? null : container.Resolve(type, id, true) as ViewModel;
            if (vm == null)
            {
                if (type == null || type.IsAbstract || type == typeof(ViewModel)) return null;
                vm = container.CreateViewModel(type, id);
                if (id != null) container.RegisterInstance(type, vm, id, false);
                view.SetViewModelSilently(vm);
                view.RunInitializeViewModel(vm);
            }
            view.SetViewModelSilently(vm);
            return vm;
        }
    }
}

namespace uFrame.MVVM.Bindings
{
    using uFrame.MVVM;

    public static class ViewBindings
    {
        // onlyWhenChanged false: the handler runs once now with the current value, then on every set.
        // onlyWhenChanged true: only on sets that change the value.
        public static IDisposable BindProperty<T>(this ViewBase view, P<T> property, Action<T> changed, bool onlyWhenChanged = true)
        {
            IObservable<T> source = onlyWhenChanged ? property.ChangedObservable : property;
            var d = source.Subscribe(new Observer<T>(changed));
            if (!onlyWhenChanged) changed(property.Value);
            return view.AddBinding(d);
        }

        public static IDisposable BindStateProperty<T>(this ViewBase view, P<T> property, Action<T> changed, bool onlyWhenChanged = true)
            => BindProperty(view, property, changed, onlyWhenChanged);

        public static IDisposable BindCommandExecuted<T>(this ViewBase view, Signal<T> signal, Action<T> executed)
            => view.AddBinding(signal.Subscribe(new Observer<T>(executed)));

        // onAdd runs now for the items already there; Clear reports every removed item to onRemove.
        public static IDisposable BindCollection<T>(this ViewBase view, ModelCollection<T> collection, Action<T> onAdd, Action<T> onRemove, bool immediate = true)
        {
            var d = collection.Changes.Subscribe(new Observer<(CollectionChange, T)>(c =>
            {
                if (c.Item1 == CollectionChange.Add) onAdd?.Invoke(c.Item2);
                else if (c.Item1 == CollectionChange.Remove) onRemove?.Invoke(c.Item2);
            }));
            if (immediate && onAdd != null) foreach (var item in new List<T>(collection)) onAdd(item);
            return view.AddBinding(d);
        }

        // Disposes the subscription at the first set of the property (that changes it, when onlyWhenChanged).
        public static IDisposable DisposeWhenChanged<T>(this IDisposable disposable, P<T> property, bool onlyWhenChanged = true)
        {
            IDisposable watch = null;
            bool done = false;
            IObservable<T> source = onlyWhenChanged ? property.ChangedObservable : property;
            watch = source.Subscribe(new Observer<T>(_ =>
            {
                if (done) return;
                done = true;
                disposable.Dispose();
                watch?.Dispose();
            }));
            if (done) watch.Dispose();
            return disposable;
        }

        internal class Observer<T> : IObserver<T>
        {
            readonly Action<T> onNext;
            public Observer(Action<T> onNext) { this.onNext = onNext; }
            public void OnNext(T value) => onNext?.Invoke(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }

    public static class UGUIExtensions
    {
        // A click sends a new command through the signal (the signal sets its Sender).
        public static IDisposable BindButtonToCommand<T>(this ViewBase view, UnityEngine.UI.Button button, Signal<T> signal) where T : new()
        {
            UnityEngine.Events.UnityAction click = () => signal.OnNext(new T());
            button.onClick.AddListener(click);
            return view.AddBinding(new ActionDisposable(() => button.onClick.RemoveListener(click)));
        }

        class ActionDisposable : IDisposable
        {
            Action action;
            public ActionDisposable(Action action) { this.action = action; }
            public void Dispose() { var a = action; action = null; a?.Invoke(); }
        }
    }
}

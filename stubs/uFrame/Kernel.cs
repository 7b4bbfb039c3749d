// Stand-in for uFrame 1.x kernel (uFrame.Kernel): uFrameKernel start order, loaders, services, uFrameComponent, kernel events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using uFrame.IOC;
using uFrame.MVVM;
using UnityEngine;

namespace uFrame.Kernel
{
    public class SystemsLoadedEvent { public uFrameKernel Kernel; }
    public class KernelLoadedEvent { public uFrameKernel Kernel; }
    public class GameReadyEvent { }

    public interface ISystemService
    {
        void Setup();
        void Loaded();
    }

    public interface ISystemLoader
    {
        IUFrameContainer Container { get; set; }
        IEventAggregator EventAggregator { get; set; }
        void Load();
    }

    // The kernel scene object. Its children hold the loaders and services; it starts from Start:
    // Load() of every loader (child order) -> services registered by type -> InjectAll -> Setup() of
    // every controller and service -> SystemsLoadedEvent -> IsKernelLoaded, KernelLoadedEvent,
    // KernelLoaded() of every service (views run theirs from their own Start) -> GameReadyEvent 2 frames later.
    public class uFrameKernel : MonoBehaviour
    {
        static IUFrameContainer _container;
        static IEventAggregator _eventAggregator;

        static uFrameKernel() { FrameLoop.Resetting += Reset; }

        public static uFrameKernel Instance { get; private set; }
        public static bool IsKernelLoaded { get; private set; }

        public static IUFrameContainer Container
        {
            get
            {
                if (_container == null)
                {
                    _container = new UFrameContainer();
                    _container.RegisterInstance<IUFrameContainer>(_container, null, false);
                    _container.RegisterInstance<IEventAggregator>(EventAggregator, null, false);
                }
                return _container;
            }
        }

        public static IEventAggregator EventAggregator
        {
            get { return _eventAggregator ?? (_eventAggregator = new EventAggregator()); }
        }

        // Forgets the container, the aggregator and the loaded flag (a fresh world for the next test).
        // Also runs from UnityEngine.FrameLoop.Reset().
        public static void Reset()
        {
            _container = null;
            _eventAggregator = null;
            IsKernelLoaded = false;
            Instance = null;
            Controller.ResetAll();
        }

        public List<SystemLoader> SystemLoaders { get; private set; }
        public List<ISystemService> Services { get; private set; }

        protected IEnumerator Start()
        {
            Instance = this;
            var container = Container;
            container.RegisterInstance<uFrameKernel>(this, null, false);

            SystemLoaders = GetComponentsInChildren<SystemLoader>().ToList();
            foreach (var loader in SystemLoaders)
            {
                loader.Container = container;
                loader.EventAggregator = EventAggregator;
                loader.Load();
            }

            var services = GetComponentsInChildren<SystemServiceMonoBehavior>().ToList();
            if (!services.OfType<SceneManagementService>().Any())
                services.Add(gameObject.AddComponent<SceneManagementService>());
            foreach (var service in services)
            {
                container.RegisterInstance(service.GetType(), service, null, false);
                service.injected = true;
            }

            container.InjectAll();

            Services = container.ResolveAll<ISystemService>().ToList();
            foreach (var service in Services) service.Setup();
            Controller.SetupLeftovers();

            Publish(new SystemsLoadedEvent { Kernel = this });
            IsKernelLoaded = true;
            Publish(new KernelLoadedEvent { Kernel = this });
            foreach (var service in Services) service.Loaded();
            foreach (var service in Services.OfType<uFrameComponent>()) service.RunKernelLoaded();

            yield return null;
            yield return null;
            Publish(new GameReadyEvent());
        }

        static void Publish(object evt) => EventAggregator.Publish(evt);
    }

    // A MonoBehaviour that knows the kernel: KernelLoaded() once the kernel is loaded (from its Start,
    // after its [Inject] members are filled), Publish / OnEvent on the kernel's aggregator.
    public class uFrameComponent : MonoBehaviour
    {
        internal bool injected;
        bool kernelLoadedDone;

        public IEventAggregator EventAggregator => uFrameKernel.EventAggregator;

        public void Publish(object evt) => EventAggregator.Publish(evt);
        public IObservable<TEvent> OnEvent<TEvent>() => EventAggregator.GetEvent<TEvent>();

        public virtual void KernelLoaded() { }

        internal void RunKernelLoaded()
        {
            if (kernelLoadedDone) return;
            kernelLoadedDone = true;
            if (!injected) { injected = true; uFrameKernel.Container.Inject(this); }
            KernelLoaded();
        }

        protected virtual IEnumerator Start()
        {
            while (!uFrameKernel.IsKernelLoaded) yield return null;
            RunKernelLoaded();
        }

        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }

    public class SystemLoader : MonoBehaviour, ISystemLoader
    {
        IUFrameContainer _container;
        IEventAggregator _eventAggregator;

        public IUFrameContainer Container { get => _container ?? uFrameKernel.Container; set => _container = value; }
        public IEventAggregator EventAggregator { get => _eventAggregator ?? uFrameKernel.EventAggregator; set => _eventAggregator = value; }

        public virtual void Load() { }
    }

    public class SystemServiceMonoBehavior : uFrameComponent, ISystemService
    {
        public virtual void Setup() { }
        public virtual void Loaded() { }
    }
}

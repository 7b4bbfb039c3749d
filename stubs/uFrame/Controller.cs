// Stand-in for uFrame 1.x controllers (uFrame.MVVM): Controller, view model managers and the container extensions.
using System;
using System.Collections;
using System.Collections.Generic;
using uFrame.IOC;
using uFrame.Kernel;

namespace uFrame.MVVM
{
    // Create(id) -> CreateEmpty() -> Initialize(vm): at once when the controller is set up,
    // otherwise queued until its Setup().
    public class Controller : ISystemService, IDisposable
    {
        static readonly List<Controller> waiting = new List<Controller>();

        IEventAggregator _eventAggregator;
        IUFrameContainer _container;
        readonly List<ViewModel> pending = new List<ViewModel>();

        public bool IsSetup { get; private set; }

        [Inject]
        public IEventAggregator EventAggregator { get => _eventAggregator ?? uFrameKernel.EventAggregator; set => _eventAggregator = value; }

        public IUFrameContainer Container { get => _container ?? uFrameKernel.Container; set => _container = value; }

        public virtual void Setup()
        {
            IsSetup = true;
            waiting.Remove(this);
            var list = pending.ToArray();
            pending.Clear();
            foreach (var vm in list) Initialize(vm);
        }

        public virtual void Loaded() { }

        public virtual void Initialize(ViewModel viewModel) { }

        public virtual ViewModel CreateEmpty() => null;

        public ViewModel Create(string identifier)
        {
            var vm = CreateEmpty();
            if (vm == null) return null;
            if (identifier != null) vm.Identifier = identifier;
            if (IsSetup || uFrameKernel.IsKernelLoaded) Initialize(vm);
            else
            {
                pending.Add(vm);
                if (!waiting.Contains(this)) waiting.Add(this);
            }
            return vm;
        }

        public virtual void DisposingViewModel(ViewModel viewModel) { }

        public void Publish(object evt) => EventAggregator.Publish(evt);
        public IObservable<TEvent> OnEvent<TEvent>() => EventAggregator.GetEvent<TEvent>();

        public virtual void Dispose() { }

        // Controllers that got view models before the kernel's Setup phase but were replaced in the
        // container by a later loader: set them up too, so their view models are initialized.
        internal static void SetupLeftovers()
        {
            foreach (var c in waiting.ToArray()) if (!c.IsSetup) c.Setup();
            waiting.Clear();
        }

        internal static void ResetAll() => waiting.Clear();
    }

    public interface IViewModelManager : IEnumerable<ViewModel>
    {
        void Add(ViewModel viewModel);
        void Remove(ViewModel viewModel);
    }

    public interface IViewModelManager<T> : IViewModelManager where T : ViewModel { }

    public class ViewModelManager<T> : IViewModelManager<T> where T : ViewModel
    {
        readonly List<ViewModel> viewModels = new List<ViewModel>();

        public void Add(ViewModel viewModel) { if (!viewModels.Contains(viewModel)) viewModels.Add(viewModel); }
        public void Remove(ViewModel viewModel) => viewModels.Remove(viewModel);
        public IEnumerator<ViewModel> GetEnumerator() => new List<ViewModel>(viewModels).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class ContainerExtensions
    {
        // Under the view model's name without "ViewModel" ("GameCoreViewModel" -> "GameCore").
        public static void RegisterViewModelManager<TViewModel>(this IUFrameContainer container, IViewModelManager<TViewModel> manager) where TViewModel : ViewModel
        {
            var name = ShortName(typeof(TViewModel));
            container.RegisterInstance<IViewModelManager>(manager, name, false);
            container.RegisterInstance<IViewModelManager<TViewModel>>(manager, null, false);
        }

        // Under its own type, and as Controller under "<X>ViewModel" so CreateViewModel<XViewModel> finds it.
        public static void RegisterController<TController>(this IUFrameContainer container, TController controller) where TController : Controller
        {
            container.RegisterInstance<TController>(controller, null, false);
            container.RegisterInstance<Controller>(controller, typeof(TController).Name.Replace("Controller", "ViewModel"), false);
        }

        public static void RegisterViewModel<TViewModel>(this IUFrameContainer container, TViewModel viewModel, string identifier) where TViewModel : ViewModel
        {
            container.RegisterInstance<TViewModel>(viewModel, identifier, false);
            if (viewModel != null && viewModel.GetType() != typeof(TViewModel))
                container.RegisterInstance(viewModel.GetType(), viewModel, identifier, false);
        }

        public static TViewModel CreateViewModel<TViewModel>(this IUFrameContainer container, string identifier = null) where TViewModel : ViewModel
            => (TViewModel)CreateViewModel(container, typeof(TViewModel), identifier);

        // Through the controller registered for the type; a plain new view model when there is none.
        public static ViewModel CreateViewModel(this IUFrameContainer container, Type viewModelType, string identifier = null)
        {
            var controller = container.Resolve<Controller>(viewModelType.Name, true);
            ViewModel vm = controller == null ? null : controller.Create(identifier ?? Guid.NewGuid().ToString());
            if (vm == null || !viewModelType.IsInstanceOfType(vm))
            {
                vm = (ViewModel)Activator.CreateInstance(viewModelType, uFrameKernel.EventAggregator);
                if (identifier != null) vm.Identifier = identifier;
            }
            return vm;
        }

        public static TViewModel CreateViewModel<TViewModel>(this ISystemLoader loader, string identifier = null) where TViewModel : ViewModel
            => loader.Container.CreateViewModel<TViewModel>(identifier);

        public static TViewModel CreateViewModel<TViewModel>(this ISystemService service, string identifier = null) where TViewModel : ViewModel
            => uFrameKernel.Container.CreateViewModel<TViewModel>(identifier);

        internal static string ShortName(Type viewModelType)
        {
            var n = viewModelType.Name;
            return n.EndsWith("ViewModel") ? n.Substring(0, n.Length - "ViewModel".Length) : n;
        }
    }
}

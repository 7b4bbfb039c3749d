/*
 * Base controller for loading screens that adds creation and typed enumeration on top of the
 * manager injected under "LoadingScreen". The typed list is read back from that manager, so it
 * holds only view models that are initialized and not yet disposed.
 */
namespace Draterex
{
    using System;
    using System.Linq;
    using uFrame.MVVM;
    using System.Collections.Generic;
    using uFrame.IOC;

    /// <summary>
    /// Keeps each initialized LoadingScreenViewModel registered with the injected manager until it is
    /// disposed.
    /// </summary>
    public class LoadingScreenControllerBase : Controller
    {
		private IViewModelManager _LoadingScreenViewModelManager;

		[uFrame.IOC.Inject("LoadingScreen")]
		public IViewModelManager LoadingScreenViewModelManager 
		{ 
			get
			{
				return _LoadingScreenViewModelManager;
			}
			set
			{
				_LoadingScreenViewModelManager = value;
			}
		}

		public IEnumerable<LoadingScreenViewModel> LoadingScreenViewModels
		{
            get
            {
                // OfType skips any manager entry that is not a LoadingScreenViewModel.
                return LoadingScreenViewModelManager.OfType<LoadingScreenViewModel>();
            }
		}

        public override void Setup()
        {
            base.Setup();
        }
        
		public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // A view model of another type makes the cast throw.
            InitializeLoadingScreen((LoadingScreenViewModel)viewModel);
		}

		public virtual LoadingScreenViewModel CreateLoadingScreen()
		{
			// Each created loading screen gets a fresh GUID string as its identifier.
			return (LoadingScreenViewModel)Create(Guid.NewGuid().ToString());
		}

		public override ViewModel CreateEmpty()
		{
			// The new view model shares the controller's event aggregator.
			return new LoadingScreenViewModel(EventAggregator);
		}

		public virtual void InitializeLoadingScreen(LoadingScreenViewModel viewModel)
		{
            LoadingScreenViewModelManager.Add(viewModel);
		}

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // This removal mirrors the Add in InitializeLoadingScreen.
            LoadingScreenViewModelManager.Remove(viewModel);
        }
    }
}

/*
 * Menu transition handling comes from the MenuTransitionController base. This layer adds creation,
 * typed enumeration and manager bookkeeping for back buttons.
 */
namespace Draterex
{
    using System;
    using System.Linq;
    using uFrame.MVVM;
    using System.Collections.Generic;
    using uFrame.IOC;

    /// <summary>
    /// Keeps each initialized BackButtonViewModel registered with the injected manager until it is
    /// disposed. The transition commands are routed by MenuTransitionController.
    /// </summary>
    public class BackButtonControllerBase : MenuTransitionController
    {
		private IViewModelManager _BackButtonViewModelManager;

		[uFrame.IOC.Inject("BackButton")]
		public IViewModelManager BackButtonViewModelManager 
		{ 
			get
			{
				return _BackButtonViewModelManager;
			}
			set
			{
				_BackButtonViewModelManager = value;
			}
		}

		public IEnumerable<BackButtonViewModel> BackButtonViewModels
		{
            get
            {
                // OfType leaves out any manager entry that is not a BackButtonViewModel.
                return BackButtonViewModelManager.OfType<BackButtonViewModel>();
            }
		}

        public override void Setup()
        {
            base.Setup();
        }
        
		public override void Initialize(ViewModel viewModel)
        {
            // Base initialization runs before the view model is added to the manager. A view model
            // of another type makes the cast throw.
            base.Initialize(viewModel);
            InitializeBackButton((BackButtonViewModel)viewModel);
		}

		public virtual BackButtonViewModel CreateBackButton()
		{
			// Each created back button gets a fresh GUID string as its identifier, so two calls
			// never share one.
			return (BackButtonViewModel)Create(Guid.NewGuid().ToString());
		}

		public override ViewModel CreateEmpty()
		{
			return new BackButtonViewModel(EventAggregator);
		}

		public virtual void InitializeBackButton(BackButtonViewModel viewModel)
		{
            BackButtonViewModelManager.Add(viewModel);
		}

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // This removal mirrors the Add in InitializeBackButton.
            BackButtonViewModelManager.Remove(viewModel);
        }
    }
}

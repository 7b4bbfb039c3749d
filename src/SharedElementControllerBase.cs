/*
 * Tracks shared element view models in the "SharedElement" manager and routes their
 * CheckSharedFocus command. Initialize first runs SubMenuController's own initialization, then
 * points the model's CheckSharedFocus signal at CheckSharedFocusHandler and registers the model.
 * The handler forwards the Sender to the empty virtual CheckSharedFocus for subclasses to
 * implement. DisposingViewModel likewise runs the base first and then unregisters.
 */
namespace Draterex
{
    using System;
    using System.Linq;
    using uFrame.MVVM;
    using System.Collections.Generic;
    using uFrame.IOC;

    /// <summary>
    /// Keeps each initialized SharedElementViewModel in its manager and routes CheckSharedFocus.
    /// </summary>
    public class SharedElementControllerBase : SubMenuController
    {
		private IViewModelManager _SharedElementViewModelManager;

		[uFrame.IOC.Inject("SharedElement")]
		public IViewModelManager SharedElementViewModelManager 
		{ 
			get
			{
				return _SharedElementViewModelManager;
			}
			set
			{
				_SharedElementViewModelManager = value;
			}
		}

		public IEnumerable<SharedElementViewModel> SharedElementViewModels
		{
            get
            {
                return SharedElementViewModelManager.OfType<SharedElementViewModel>();
            }
		}

        public override void Setup()
        {
            base.Setup();
        }
        
		public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // Throws for view models that are not SharedElementViewModel, after the base has
            // already processed them.
            InitializeSharedElement((SharedElementViewModel)viewModel);
		}

		public virtual SharedElementViewModel CreateSharedElement()
		{
			// The identifier is a fresh GUID string, so every shared element made here is
			// distinct.
			return (SharedElementViewModel)Create(Guid.NewGuid().ToString());
		}

		public override ViewModel CreateEmpty()
		{
			return new SharedElementViewModel(EventAggregator);
		}

		public virtual void InitializeSharedElement(SharedElementViewModel viewModel)
		{
            viewModel.CheckSharedFocus.Action = CheckSharedFocusHandler;
            SharedElementViewModelManager.Add(viewModel);
		}

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            SharedElementViewModelManager.Remove(viewModel);
        }

        public virtual void CheckSharedFocus(SharedElementViewModel viewModel)
        {
        }

        public virtual void CheckSharedFocusHandler(CheckSharedFocusCommand command)
        {
            // A Sender of another type reaches CheckSharedFocus as null.
            CheckSharedFocus(command.Sender as SharedElementViewModel);
        }
    }
}

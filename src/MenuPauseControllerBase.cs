/*
 * Tracks MenuPause view models for a controller built on SubMenuController. Initialize runs the
 * base setup, casts the view model and adds it to the manager injected under "MenuPause".
 * DisposingViewModel removes it after the base disposal, and no commands are wired here.
 */
namespace Draterex
{
    using System;
    using System.Linq;
    using uFrame.MVVM;
    using System.Collections.Generic;
    using uFrame.IOC;

    /// <summary>
    /// Keeps each initialized MenuPauseViewModel registered with the injected manager until it is
    /// disposed.
    /// </summary>
    public class MenuPauseControllerBase : SubMenuController
    {
		/// <summary>
		/// Stays null until injected; Initialize and DisposingViewModel then throw
		/// NullReferenceException.
		/// </summary>
		private IViewModelManager _MenuPauseViewModelManager;

		[uFrame.IOC.Inject("MenuPause")]
		public IViewModelManager MenuPauseViewModelManager 
		{ 
			get
			{
				return _MenuPauseViewModelManager;
			}
			set
			{
				_MenuPauseViewModelManager = value;
			}
		}

		public IEnumerable<MenuPauseViewModel> MenuPauseViewModels
		{
            get
            {
                return MenuPauseViewModelManager.OfType<MenuPauseViewModel>();
            }
		}

        public override void Setup()
        {
            base.Setup();
        }
        
		public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // Throws InvalidCastException for a view model of another type.
            InitializeMenuPause((MenuPauseViewModel)viewModel);
		}

		public virtual MenuPauseViewModel CreateMenuPause()
		{
			// A fresh GUID string gives each created view model its own identifier.
			return (MenuPauseViewModel)Create(Guid.NewGuid().ToString());
		}

		public override ViewModel CreateEmpty()
		{
			return new MenuPauseViewModel(EventAggregator);
		}

		public virtual void InitializeMenuPause(MenuPauseViewModel viewModel)
		{
            MenuPauseViewModelManager.Add(viewModel);
		}

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removed only after the base disposal has run.
            MenuPauseViewModelManager.Remove(viewModel);
        }
    }
}

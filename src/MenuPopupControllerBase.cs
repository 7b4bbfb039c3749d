/*
 * Keeps MenuPopup view models registered for a SubMenuController subclass. Initialize runs the
 * base setup, then casts the view model and adds it to the manager injected under "MenuPopup", and
 * DisposingViewModel removes it after the base disposal. No commands are wired here.
 */
namespace Draterex
{
    using System;
    using System.Linq;
    using uFrame.MVVM;
    using System.Collections.Generic;
    using uFrame.IOC;

    /// <summary>
    /// Keeps each initialized MenuPopupViewModel registered with the injected manager until it is
    /// disposed.
    /// </summary>
    public class MenuPopupControllerBase : SubMenuController
    {
		/// <summary>
		/// Null until injected; both registration and removal depend on it.
		/// </summary>
		private IViewModelManager _MenuPopupViewModelManager;

		[uFrame.IOC.Inject("MenuPopup")]
		public IViewModelManager MenuPopupViewModelManager 
		{ 
			get
			{
				return _MenuPopupViewModelManager;
			}
			set
			{
				_MenuPopupViewModelManager = value;
			}
		}

		public IEnumerable<MenuPopupViewModel> MenuPopupViewModels
		{
            get
            {
                return MenuPopupViewModelManager.OfType<MenuPopupViewModel>();
            }
		}

        public override void Setup()
        {
            base.Setup();
        }
        
		public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // A view model of another type makes this cast throw InvalidCastException.
            InitializeMenuPopup((MenuPopupViewModel)viewModel);
		}

		public virtual MenuPopupViewModel CreateMenuPopup()
		{
			// Each call gets a new GUID string as identifier, so no two created popups share one.
			return (MenuPopupViewModel)Create(Guid.NewGuid().ToString());
		}

		public override ViewModel CreateEmpty()
		{
			return new MenuPopupViewModel(EventAggregator);
		}

		public virtual void InitializeMenuPopup(MenuPopupViewModel viewModel)
		{
            MenuPopupViewModelManager.Add(viewModel);
		}

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Runs after the base disposal.
            MenuPopupViewModelManager.Remove(viewModel);
        }
    }
}

/*
 * Keeps MenuSettingsPage view models in the manager injected under "MenuSettingsPage" for a
 * SubMenuController subclass. Initialize runs the base setup, casts the view model and adds it to
 * that manager. DisposingViewModel removes it once the base disposal has finished, and no commands
 * are wired here.
 */
namespace Draterex
{
    using System;
    using System.Linq;
    using uFrame.MVVM;
    using System.Collections.Generic;
    using uFrame.IOC;

    /// <summary>
    /// Keeps each initialized MenuSettingsPageViewModel registered with the injected manager until it is
    /// disposed.
    /// </summary>
    public class MenuSettingsPageControllerBase : SubMenuController
    {
		/// <summary>
		/// Stays null until injection; Initialize and DisposingViewModel throw
		/// NullReferenceException without it.
		/// </summary>
		private IViewModelManager _MenuSettingsPageViewModelManager;

		[uFrame.IOC.Inject("MenuSettingsPage")]
		public IViewModelManager MenuSettingsPageViewModelManager 
		{ 
			get
			{
				return _MenuSettingsPageViewModelManager;
			}
			set
			{
				_MenuSettingsPageViewModelManager = value;
			}
		}

		public IEnumerable<MenuSettingsPageViewModel> MenuSettingsPageViewModels
		{
            get
            {
                return MenuSettingsPageViewModelManager.OfType<MenuSettingsPageViewModel>();
            }
		}

        public override void Setup()
        {
            base.Setup();
        }
        
		public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // Throws InvalidCastException if the view model is not a MenuSettingsPageViewModel.
            InitializeMenuSettingsPage((MenuSettingsPageViewModel)viewModel);
		}

		public virtual MenuSettingsPageViewModel CreateMenuSettingsPage()
		{
			// A fresh GUID string becomes the identifier, so every created page gets its own.
			return (MenuSettingsPageViewModel)Create(Guid.NewGuid().ToString());
		}

		public override ViewModel CreateEmpty()
		{
			return new MenuSettingsPageViewModel(EventAggregator);
		}

		public virtual void InitializeMenuSettingsPage(MenuSettingsPageViewModel viewModel)
		{
            MenuSettingsPageViewModelManager.Add(viewModel);
		}

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removal follows the base disposal.
            MenuSettingsPageViewModelManager.Remove(viewModel);
        }
    }
}

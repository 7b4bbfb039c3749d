/*
 * Registers MenuSettings view models for a controller derived from SubMenuController. Initialize
 * calls the base first, then casts and adds the view model to the manager injected under
 * "MenuSettings". DisposingViewModel removes it after the base disposal, and this class wires no
 * commands.
 */
namespace Draterex
{
    using System;
    using System.Linq;
    using uFrame.MVVM;
    using System.Collections.Generic;
    using uFrame.IOC;

    /// <summary>
    /// Keeps each initialized MenuSettingsViewModel registered with the injected manager until it is
    /// disposed.
    /// </summary>
    public class MenuSettingsControllerBase : SubMenuController
    {
		/// <summary>
		/// Null until the container injects it; Initialize and DisposingViewModel both read it.
		/// </summary>
		private IViewModelManager _MenuSettingsViewModelManager;

		[uFrame.IOC.Inject("MenuSettings")]
		public IViewModelManager MenuSettingsViewModelManager 
		{ 
			get
			{
				return _MenuSettingsViewModelManager;
			}
			set
			{
				_MenuSettingsViewModelManager = value;
			}
		}

		public IEnumerable<MenuSettingsViewModel> MenuSettingsViewModels
		{
            get
            {
                return MenuSettingsViewModelManager.OfType<MenuSettingsViewModel>();
            }
		}

        public override void Setup()
        {
            base.Setup();
        }
        
		public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException when a view model of another type arrives.
            InitializeMenuSettings((MenuSettingsViewModel)viewModel);
		}

		public virtual MenuSettingsViewModel CreateMenuSettings()
		{
			// A new GUID string makes each created view model's identifier unique.
			return (MenuSettingsViewModel)Create(Guid.NewGuid().ToString());
		}

		public override ViewModel CreateEmpty()
		{
			return new MenuSettingsViewModel(EventAggregator);
		}

		public virtual void InitializeMenuSettings(MenuSettingsViewModel viewModel)
		{
            MenuSettingsViewModelManager.Add(viewModel);
		}

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // The base disposal runs before the view model leaves the manager.
            MenuSettingsViewModelManager.Remove(viewModel);
        }
    }
}

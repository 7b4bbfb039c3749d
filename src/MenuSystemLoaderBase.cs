/*
 * Builds the menu system's part of the container. Load registers a new ViewModelManager for each
 * of the seven menu view model types, followed by the controller that serves that type. It then
 * registers the single MenuManager view model under "MenuManager". Each controller property
 * returns an injected instance when one was set and otherwise creates one from the container on
 * first read, so Load's reads of these properties are what bring the controllers into being. The
 * MenuManager view model is created lazily the same way, through CreateViewModel.
 */
using Draterex;
using UnityEngine;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;

namespace Draterex
{
	/// <summary>
	/// Sets up the menu system: a view model manager and a controller for the menu manager, the
	/// sub-menus and their kinds, plus the one shared "MenuManager" view model. TMRUILoader
	/// registers the transition and back buttons and the loading screen.
	/// </summary>
	public class MenuSystemLoaderBase : SystemLoader {
    
        /// <summary>
        /// Null until the MenuManager getter first runs; from then on the same instance is returned
        /// every time.
        /// </summary>
        private MenuManagerViewModel _MenuManager;
        
        private SubMenuController _SubMenuController;

        private SharedElementController _SharedElementController;

        private MenuPauseController _MenuPauseController;

        private MenuPopupController _MenuPopupController;

        private MenuSettingsController _MenuSettingsController;

        private MenuSettingsPageController _MenuSettingsPageController;

        private MenuManagerController _MenuManagerController;

        [uFrame.IOC.Inject("MenuManager")]
        public virtual  MenuManagerViewModel MenuManager
        {
            get {
                if (_MenuManager == null) {
                    // The identifier "MenuManager" is the same key under which the controller and
                    // this property are injected.
                    _MenuManager = this.CreateViewModel<MenuManagerViewModel>("MenuManager");
                }
                return _MenuManager;
            }
            // The setter discards its value, so an injected view model never replaces the one the
            // getter creates.
            set {
            }
        }

        [uFrame.IOC.Inject]
        public virtual  SubMenuController SubMenuController
        {
            get {
                // An instance set by injection wins. Otherwise the container builds one, and the
                // "as" cast leaves null if CreateInstance returns another type. Every controller
                // property below follows the same pattern.
                if (_SubMenuController == null) {
                    _SubMenuController = this.Container.CreateInstance(typeof(SubMenuController)) as SubMenuController;
                }
                return _SubMenuController;
            }
            set {
                _SubMenuController = value;
            }
        }

        [uFrame.IOC.Inject]
        public virtual  SharedElementController SharedElementController
        {
            get {
                if (_SharedElementController == null) {
                    _SharedElementController = this.Container.CreateInstance(typeof(SharedElementController)) as SharedElementController;
                }
                return _SharedElementController;
            }
            set {
                _SharedElementController = value;
            }
        }

        [uFrame.IOC.Inject]
        public virtual  MenuPauseController MenuPauseController
        {
            get {
                if (_MenuPauseController == null) {
                    // The sub-menu controllers here and below are built the same way as
                    // SubMenuController and SharedElementController.
                    _MenuPauseController = this.Container.CreateInstance(typeof(MenuPauseController)) as MenuPauseController;
                }
                return _MenuPauseController;
            }
            set {
                _MenuPauseController = value;
            }
        }

        [uFrame.IOC.Inject]
        public virtual  MenuPopupController MenuPopupController
        {
            get {
                if (_MenuPopupController == null) {
                    _MenuPopupController = this.Container.CreateInstance(typeof(MenuPopupController)) as MenuPopupController;
                }
                return _MenuPopupController;
            }
            set {
                _MenuPopupController = value;
            }
        }

        [uFrame.IOC.Inject]
        public virtual  MenuSettingsController MenuSettingsController
        {
            get {
                if (_MenuSettingsController == null) {
                    _MenuSettingsController = this.Container.CreateInstance(typeof(MenuSettingsController)) as MenuSettingsController;
                }
                return _MenuSettingsController;
            }
            set {
                _MenuSettingsController = value;
            }
        }

        [uFrame.IOC.Inject]
        public virtual  MenuSettingsPageController MenuSettingsPageController
        {
            get {
                if (_MenuSettingsPageController == null) {
                    _MenuSettingsPageController = this.Container.CreateInstance(typeof(MenuSettingsPageController)) as MenuSettingsPageController;
                }
                return _MenuSettingsPageController;
            }
            set {
                _MenuSettingsPageController = value;
            }
        }

        [uFrame.IOC.Inject]
        public virtual  MenuManagerController MenuManagerController
        {
            get {
                if (_MenuManagerController == null) {
                    // Created on the first read in Load unless injection already supplied an
                    // instance.
                    _MenuManagerController = this.Container.CreateInstance(typeof(MenuManagerController)) as MenuManagerController;
                }
                return _MenuManagerController;
            }
            set {
                _MenuManagerController = value;
            }
        }




        public override void Load()
        {
            // Managers and controllers go in pairs, each manager registered just before its
            // controller. The controller is read through its lazy property, so an instance always
            // exists to register.
            Container.RegisterViewModelManager<SubMenuViewModel>(new ViewModelManager<SubMenuViewModel>());
            Container.RegisterController<SubMenuController>(SubMenuController);
            Container.RegisterViewModelManager<SharedElementViewModel>(new ViewModelManager<SharedElementViewModel>());
            Container.RegisterController<SharedElementController>(SharedElementController);
            Container.RegisterViewModelManager<MenuPauseViewModel>(new ViewModelManager<MenuPauseViewModel>());
            Container.RegisterController<MenuPauseController>(MenuPauseController);
            Container.RegisterViewModelManager<MenuPopupViewModel>(new ViewModelManager<MenuPopupViewModel>());
            Container.RegisterController<MenuPopupController>(MenuPopupController);
            Container.RegisterViewModelManager<MenuSettingsViewModel>(new ViewModelManager<MenuSettingsViewModel>());
            Container.RegisterController<MenuSettingsController>(MenuSettingsController);
            Container.RegisterViewModelManager<MenuSettingsPageViewModel>(new ViewModelManager<MenuSettingsPageViewModel>());
            Container.RegisterController<MenuSettingsPageController>(MenuSettingsPageController);
            Container.RegisterViewModelManager<MenuManagerViewModel>(new ViewModelManager<MenuManagerViewModel>());
            Container.RegisterController<MenuManagerController>(MenuManagerController);
            // Registered last. Reading MenuManager here creates the view model if nothing has read
            // it yet, under the key used by MenuManagerControllerBase's injected MenuManager
            // property.
            Container.RegisterViewModel(MenuManager, "MenuManager");
        }
    }
}

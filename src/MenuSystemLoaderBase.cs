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
	/// sub-menus and their kinds, the transition and back buttons and the loading screen, plus the
	/// one shared "MenuManager" view model.
	/// </summary>
	public class MenuSystemLoaderBase : SystemLoader {
    
        private MenuManagerViewModel _MenuManager;
        
        private SubMenuController _SubMenuController;

        private SharedElementController _SharedElementController;

        private MenuPauseController _MenuPauseController;

        private MenuPopupController _MenuPopupController;

        private MenuSettingsController _MenuSettingsController;

        private MenuSettingsPageController _MenuSettingsPageController;

        private MenuManagerController _MenuManagerController;

        private MenuTransitionController _MenuTransitionController;

        private BackButtonController _BackButtonController;

        private LoadingScreenController _LoadingScreenController;

        [uFrame.IOC.Inject("MenuManager")]
        public virtual  MenuManagerViewModel MenuManager
        {
            get {
                if (_MenuManager == null) {
                    _MenuManager = this.CreateViewModel<MenuManagerViewModel>("MenuManager");
                }
                return _MenuManager;
            }
            set {
            }
        }

        [uFrame.IOC.Inject]
        public virtual  SubMenuController SubMenuController
        {
            get {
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
                    _MenuManagerController = this.Container.CreateInstance(typeof(MenuManagerController)) as MenuManagerController;
                }
                return _MenuManagerController;
            }
            set {
                _MenuManagerController = value;
            }
        }

        [uFrame.IOC.Inject]
        public virtual  MenuTransitionController MenuTransitionController
        {
            get {
                if (_MenuTransitionController == null) {
                    _MenuTransitionController = this.Container.CreateInstance(typeof(MenuTransitionController)) as MenuTransitionController;
                }
                return _MenuTransitionController;
            }
            set {
                _MenuTransitionController = value;
            }
        }

        [uFrame.IOC.Inject]
        public virtual  BackButtonController BackButtonController
        {
            get {
                if (_BackButtonController == null) {
                    _BackButtonController = this.Container.CreateInstance(typeof(BackButtonController)) as BackButtonController;
                }
                return _BackButtonController;
            }
            set {
                _BackButtonController = value;
            }
        }

        [uFrame.IOC.Inject]
        public virtual  LoadingScreenController LoadingScreenController
        {
            get {
                if (_LoadingScreenController == null) {
                    _LoadingScreenController = this.Container.CreateInstance(typeof(LoadingScreenController)) as LoadingScreenController;
                }
                return _LoadingScreenController;
            }
            set {
                _LoadingScreenController = value;
            }
        }

        public override void Load()
        {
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
            // TMRUILoaderBase registers these three as well; the loader that runs later wins.
            Container.RegisterViewModelManager<MenuTransitionViewModel>(new ViewModelManager<MenuTransitionViewModel>());
            Container.RegisterController<MenuTransitionController>(MenuTransitionController);
            Container.RegisterViewModelManager<BackButtonViewModel>(new ViewModelManager<BackButtonViewModel>());
            Container.RegisterController<BackButtonController>(BackButtonController);
            Container.RegisterViewModelManager<LoadingScreenViewModel>(new ViewModelManager<LoadingScreenViewModel>());
            Container.RegisterController<LoadingScreenController>(LoadingScreenController);
            Container.RegisterViewModel(MenuManager, "MenuManager");
        }
    }
}

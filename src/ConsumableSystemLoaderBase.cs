/*
 * Registers the consumable controllers, the view-model managers and one shared consumable manager
 * view model in the dependency container when the loader runs. Each of the three members is
 * created lazily on first read, so Load works even when nothing was injected.
 */
using Draterex;
using UnityEngine;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;

namespace Draterex
{
	public class ConsumableSystemLoaderBase : SystemLoader {
    
        private ConsumableManagerViewModel _ConsumableManager;
        
        private ConsumableController _ConsumableController;
        
        private ConsumableManagerController _ConsumableManagerController;
    
        /// <summary>
        /// The setter discards any value, so the instance is always the one the getter creates and
        /// caches on first access.
        /// </summary>
        [uFrame.IOC.Inject("ConsumableManager")]
        public virtual  ConsumableManagerViewModel ConsumableManager
        {
            get {
                if (_ConsumableManager == null) {
                    _ConsumableManager = this.CreateViewModel<ConsumableManagerViewModel>("ConsumableManager");
                }
                return _ConsumableManager;
            }
            set {
            }
        }
        
        [uFrame.IOC.Inject]
        public virtual  ConsumableController ConsumableController
        {
            get {
                if (_ConsumableController == null) {
                    // If the container returns nothing castable, the field stays null and the next
                    // read tries again.
                    _ConsumableController = this.Container.CreateInstance(typeof(ConsumableController)) as ConsumableController;
                }
                return _ConsumableController;
            }
            set {
                _ConsumableController = value;
            }
        }
        
        [uFrame.IOC.Inject]
        public virtual  ConsumableManagerController ConsumableManagerController
        {
            get {
                if (_ConsumableManagerController == null) {
                    _ConsumableManagerController = this.Container.CreateInstance(typeof(ConsumableManagerController)) as ConsumableManagerController;
                }
                return _ConsumableManagerController;
            }
            set {
                _ConsumableManagerController = value;
            }
        }

        public override void Load()
        {
            // Managers and controllers are registered before the manager view model; the final
            // call reads ConsumableManager, which creates it if no earlier read did, under the
            // identifier the view's DefaultIdentifier also returns.
            Container.RegisterViewModelManager<ConsumableViewModel>(new ViewModelManager<ConsumableViewModel>());
            Container.RegisterController<ConsumableController>(ConsumableController);
            Container.RegisterViewModelManager<ConsumableManagerViewModel>(new ViewModelManager<ConsumableManagerViewModel>());
            Container.RegisterController<ConsumableManagerController>(ConsumableManagerController);
            Container.RegisterViewModel(ConsumableManager, "ConsumableManager");
        }
    }
}

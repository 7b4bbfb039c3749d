/*
 * Registers the tutorial feature's thirteen controllers with the dependency container, each paired
 * with a view model manager for the view model of the same name. Each controller sits in a private
 * field behind a virtual property marked for injection. The container may set that property;
 * otherwise the getter creates the controller through Container.CreateInstance on first read. Load
 * reads every property, so each controller exists by the time it is registered. Overriding a
 * property in a subclass changes which instance Load registers.
 */
using Draterex;
using UnityEngine;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.Services;
using UnityEngine.UI;
using uFrame.Serialization;



namespace Draterex {
    public class TutorialSystemLoaderBase : uFrame.Kernel.SystemLoader {
    
        /// <summary>
        /// Backing field for TutorialSectionController, null until the setter runs or the getter
        /// creates an instance; the twelve fields below follow the same pattern for their own
        /// controllers.
        /// </summary>
        private TutorialSectionController _TutorialSectionController;
        
        /// <summary>
        /// Backing field for TutorialGoalController, filled by injection or on the first get of
        /// that property.
        /// </summary>
        private TutorialGoalController _TutorialGoalController;
        
        private UITutorialSectionController _UITutorialSectionController;
        
        private TutorialBlockMaskController _TutorialBlockMaskController;
        
        private TutorialGoalButtonPressController _TutorialGoalButtonPressController;
        
        private TutorialTextController _TutorialTextController;
        
        private TutorialContainerController _TutorialContainerController;
        
        private TutorialPartController _TutorialPartController;
        
        private TutorialMenuRequestController _TutorialMenuRequestController;
        
        private TutorialGoalMenuFocusController _TutorialGoalMenuFocusController;
        
        private TutorialResetController _TutorialResetController;
        
        private TutorialMenuBlockController _TutorialMenuBlockController;
        
        private TutorialGiftController _TutorialGiftController;
        
        /// <summary>
        /// Lazily creates the controller. After the first read, later reads return the same
        /// instance, and a value already set by injection or a subclass is kept instead of creating
        /// a new one. Container must be non-null when the getter first runs, since it is
        /// dereferenced without a check.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialSectionController TutorialSectionController {
            get {
                if ((this._TutorialSectionController == null)) {
                    // The as cast yields null rather than throwing if CreateInstance returns an
                    // object of another type, and in that case the next read tries to create
                    // again.
                    this._TutorialSectionController = this.Container.CreateInstance(typeof(TutorialSectionController)) as TutorialSectionController;
                }
                return this._TutorialSectionController;
            }
            // Assigning null here makes the next get create a fresh instance through the
            // container.
            set {
                this._TutorialSectionController = value;
            }
        }
        
        /// <summary>
        /// Same lazy-or-injected pattern as above: the first read creates the goal controller
        /// through the container unless a value was already set.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialGoalController TutorialGoalController {
            get {
                if ((this._TutorialGoalController == null)) {
                    this._TutorialGoalController = this.Container.CreateInstance(typeof(TutorialGoalController)) as TutorialGoalController;
                }
                return this._TutorialGoalController;
            }
            set {
                this._TutorialGoalController = value;
            }
        }
        
        /// <summary>
        /// Lazily creates or returns the injected UITutorialSectionController. It is a separate
        /// controller from TutorialSectionController, with its own view model manager in Load.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual UITutorialSectionController UITutorialSectionController {
            get {
                if ((this._UITutorialSectionController == null)) {
                    this._UITutorialSectionController = this.Container.CreateInstance(typeof(UITutorialSectionController)) as UITutorialSectionController;
                }
                return this._UITutorialSectionController;
            }
            set {
                this._UITutorialSectionController = value;
            }
        }
        
        /// <summary>
        /// Holds the block mask controller; a subclass may override this virtual property to supply
        /// another instance, which Load then registers.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialBlockMaskController TutorialBlockMaskController {
            get {
                if ((this._TutorialBlockMaskController == null)) {
                    this._TutorialBlockMaskController = this.Container.CreateInstance(typeof(TutorialBlockMaskController)) as TutorialBlockMaskController;
                }
                return this._TutorialBlockMaskController;
            }
            set {
                this._TutorialBlockMaskController = value;
            }
        }
        
        /// <summary>
        /// Created on first read unless injected; Load registers it next to the
        /// TutorialGoalButtonPressViewModel manager.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialGoalButtonPressController TutorialGoalButtonPressController {
            get {
                if ((this._TutorialGoalButtonPressController == null)) {
                    this._TutorialGoalButtonPressController = this.Container.CreateInstance(typeof(TutorialGoalButtonPressController)) as TutorialGoalButtonPressController;
                }
                return this._TutorialGoalButtonPressController;
            }
            set {
                this._TutorialGoalButtonPressController = value;
            }
        }
        
        /// <summary>
        /// Lazy or injected text controller, paired in Load with the TutorialTextViewModel manager.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialTextController TutorialTextController {
            get {
                if ((this._TutorialTextController == null)) {
                    this._TutorialTextController = this.Container.CreateInstance(typeof(TutorialTextController)) as TutorialTextController;
                }
                return this._TutorialTextController;
            }
            set {
                this._TutorialTextController = value;
            }
        }
        
        /// <summary>
        /// TutorialContainerController is one of the tutorial controllers, distinct from the
        /// dependency container held in this.Container that creates it.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialContainerController TutorialContainerController {
            get {
                if ((this._TutorialContainerController == null)) {
                    this._TutorialContainerController = this.Container.CreateInstance(typeof(TutorialContainerController)) as TutorialContainerController;
                }
                return this._TutorialContainerController;
            }
            set {
                this._TutorialContainerController = value;
            }
        }
        
        /// <summary>
        /// Part controller, created through the container on first access if no value was set.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialPartController TutorialPartController {
            get {
                if ((this._TutorialPartController == null)) {
                    this._TutorialPartController = this.Container.CreateInstance(typeof(TutorialPartController)) as TutorialPartController;
                }
                return this._TutorialPartController;
            }
            set {
                this._TutorialPartController = value;
            }
        }
        
        /// <summary>
        /// Menu request controller; like the others, repeated reads return one cached instance.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialMenuRequestController TutorialMenuRequestController {
            get {
                if ((this._TutorialMenuRequestController == null)) {
                    this._TutorialMenuRequestController = this.Container.CreateInstance(typeof(TutorialMenuRequestController)) as TutorialMenuRequestController;
                }
                return this._TutorialMenuRequestController;
            }
            set {
                this._TutorialMenuRequestController = value;
            }
        }
        
        /// <summary>
        /// Goal menu focus controller, lazily created and registered in Load with its own view
        /// model manager.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialGoalMenuFocusController TutorialGoalMenuFocusController {
            get {
                if ((this._TutorialGoalMenuFocusController == null)) {
                    this._TutorialGoalMenuFocusController = this.Container.CreateInstance(typeof(TutorialGoalMenuFocusController)) as TutorialGoalMenuFocusController;
                }
                return this._TutorialGoalMenuFocusController;
            }
            set {
                this._TutorialGoalMenuFocusController = value;
            }
        }
        
        /// <summary>
        /// Reset controller, created on first read unless the setter supplied one.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialResetController TutorialResetController {
            get {
                if ((this._TutorialResetController == null)) {
                    this._TutorialResetController = this.Container.CreateInstance(typeof(TutorialResetController)) as TutorialResetController;
                }
                return this._TutorialResetController;
            }
            set {
                this._TutorialResetController = value;
            }
        }
        
        /// <summary>
        /// Menu block controller, following the same cached creation as the properties above.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialMenuBlockController TutorialMenuBlockController {
            get {
                if ((this._TutorialMenuBlockController == null)) {
                    this._TutorialMenuBlockController = this.Container.CreateInstance(typeof(TutorialMenuBlockController)) as TutorialMenuBlockController;
                }
                return this._TutorialMenuBlockController;
            }
            set {
                this._TutorialMenuBlockController = value;
            }
        }
        
        /// <summary>
        /// Gift controller, the last of the thirteen properties and the last pair registered in
        /// Load.
        /// </summary>
        [uFrame.IOC.Inject()]
        public virtual TutorialGiftController TutorialGiftController {
            get {
                if ((this._TutorialGiftController == null)) {
                    this._TutorialGiftController = this.Container.CreateInstance(typeof(TutorialGiftController)) as TutorialGiftController;
                }
                return this._TutorialGiftController;
            }
            set {
                this._TutorialGiftController = value;
            }
        }

        /// <summary>
        /// Reading each property here forces lazy creation, so every controller passed to
        /// RegisterController comes from its backing field or is created now. Each run of Load
        /// constructs new ViewModelManager instances, while the controllers are reused from the
        /// fields.
        /// </summary>
        public override void Load() {
            // Each view model type gets its manager registered just before its controller, and the
            // pairs follow the same order as the properties above.
            this.Container.RegisterViewModelManager<TutorialSectionViewModel>(new ViewModelManager<TutorialSectionViewModel>());
            // Passing the property, not the field, triggers creation if nothing has been injected
            // yet.
            this.Container.RegisterController<TutorialSectionController>(this.TutorialSectionController);
            this.Container.RegisterViewModelManager<TutorialGoalViewModel>(new ViewModelManager<TutorialGoalViewModel>());
            this.Container.RegisterController<TutorialGoalController>(this.TutorialGoalController);
            this.Container.RegisterViewModelManager<UITutorialSectionViewModel>(new ViewModelManager<UITutorialSectionViewModel>());
            this.Container.RegisterController<UITutorialSectionController>(this.UITutorialSectionController);
            this.Container.RegisterViewModelManager<TutorialBlockMaskViewModel>(new ViewModelManager<TutorialBlockMaskViewModel>());
            this.Container.RegisterController<TutorialBlockMaskController>(this.TutorialBlockMaskController);
            this.Container.RegisterViewModelManager<TutorialGoalButtonPressViewModel>(new ViewModelManager<TutorialGoalButtonPressViewModel>());
            this.Container.RegisterController<TutorialGoalButtonPressController>(this.TutorialGoalButtonPressController);
            this.Container.RegisterViewModelManager<TutorialTextViewModel>(new ViewModelManager<TutorialTextViewModel>());
            this.Container.RegisterController<TutorialTextController>(this.TutorialTextController);
            // Registers the tutorial container controller, not this.Container itself, with a
            // manager for TutorialContainerViewModel.
            this.Container.RegisterViewModelManager<TutorialContainerViewModel>(new ViewModelManager<TutorialContainerViewModel>());
            this.Container.RegisterController<TutorialContainerController>(this.TutorialContainerController);
            this.Container.RegisterViewModelManager<TutorialPartViewModel>(new ViewModelManager<TutorialPartViewModel>());
            this.Container.RegisterController<TutorialPartController>(this.TutorialPartController);
            this.Container.RegisterViewModelManager<TutorialMenuRequestViewModel>(new ViewModelManager<TutorialMenuRequestViewModel>());
            this.Container.RegisterController<TutorialMenuRequestController>(this.TutorialMenuRequestController);
            this.Container.RegisterViewModelManager<TutorialGoalMenuFocusViewModel>(new ViewModelManager<TutorialGoalMenuFocusViewModel>());
            this.Container.RegisterController<TutorialGoalMenuFocusController>(this.TutorialGoalMenuFocusController);
            this.Container.RegisterViewModelManager<TutorialResetViewModel>(new ViewModelManager<TutorialResetViewModel>());
            this.Container.RegisterController<TutorialResetController>(this.TutorialResetController);
            this.Container.RegisterViewModelManager<TutorialMenuBlockViewModel>(new ViewModelManager<TutorialMenuBlockViewModel>());
            this.Container.RegisterController<TutorialMenuBlockController>(this.TutorialMenuBlockController);
            // Final pair. Adding another tutorial controller needs a field, an injectable property
            // and a matching pair of lines here.
            this.Container.RegisterViewModelManager<TutorialGiftViewModel>(new ViewModelManager<TutorialGiftViewModel>());
            this.Container.RegisterController<TutorialGiftController>(this.TutorialGiftController);
        }
    }
}

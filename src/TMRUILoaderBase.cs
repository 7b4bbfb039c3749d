/*
 * Registers fourteen UI controllers in one uFrame container, each paired with a view-model manager
 * for its view model. Every controller property carries an Inject attribute. If nothing was
 * injected, the property creates its instance through the container on first read and caches it.
 * Load walks the fourteen pairs in a fixed order, registering each manager just before its
 * controller. RacerController and the RacerViewModel manager also appear in
 * RaceManagementSystemLoaderBase, and each loader keeps its own RacerController field.
 */
namespace Draterex {
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM;
    
    
    public class TMRUILoaderBase : SystemLoader {
        
        /// <summary>
        /// Backing fields for the fourteen properties below. Each stays null until injection, a
        /// setter call or the first getter read fills it.
        /// </summary>
        private ProgressiveActorController _ProgressiveActorController;
        
        private ProgressiveStatController _ProgressiveStatController;
        
        private InventoryResourceController _InventoryResourceController;
        
        private MenuTransitionController _MenuTransitionController;
        
        private LoadingScreenController _LoadingScreenController;
        
        private RaceRewardController _RaceRewardController;
        
        /// <summary>
        /// Separate from the RacerController field in RaceManagementSystemLoaderBase, so the two
        /// loaders can each hold a different instance.
        /// </summary>
        private RacerController _RacerController;
        
        private RacerListController _RacerListController;
        
        private BackButtonController _BackButtonController;
        
        private TunerDataController _TunerDataController;
        
        private TunerDataManagerController _TunerDataManagerController;
        
        private GarageDisplayController _GarageDisplayController;
        
        private RewardedLinkButtonController _RewardedLinkButtonController;
        
        private TrackRecordController _TrackRecordController;
        
        /// <summary>
        /// A null field makes the getter call Container.CreateInstance. The result is cast with as
        /// and kept, so later reads return the same object.
        /// </summary>
        [Inject()]
        public virtual ProgressiveActorController ProgressiveActorController {
            get {
                if ((this._ProgressiveActorController == null)) {
                    this._ProgressiveActorController = (this.Container.CreateInstance(typeof(ProgressiveActorController)) as ProgressiveActorController);
                }
                return this._ProgressiveActorController;
            }
            set {
                this._ProgressiveActorController = value;
            }
        }
        
        /// <summary>
        /// Same pattern as above. Assigning null through the setter makes the next read build a
        /// fresh instance.
        /// </summary>
        [Inject()]
        public virtual ProgressiveStatController ProgressiveStatController {
            get {
                if ((this._ProgressiveStatController == null)) {
                    this._ProgressiveStatController = (this.Container.CreateInstance(typeof(ProgressiveStatController)) as ProgressiveStatController);
                }
                return this._ProgressiveStatController;
            }
            set {
                this._ProgressiveStatController = value;
            }
        }
        
        /// <summary>
        /// When a value arrives through the setter, the getter returns it unchanged and never
        /// creates its own.
        /// </summary>
        [Inject()]
        public virtual InventoryResourceController InventoryResourceController {
            get {
                if ((this._InventoryResourceController == null)) {
                    this._InventoryResourceController = (this.Container.CreateInstance(typeof(InventoryResourceController)) as InventoryResourceController);
                }
                return this._InventoryResourceController;
            }
            set {
                this._InventoryResourceController = value;
            }
        }
        
        [Inject()]
        public virtual MenuTransitionController MenuTransitionController {
            get {
                if ((this._MenuTransitionController == null)) {
                    this._MenuTransitionController = (this.Container.CreateInstance(typeof(MenuTransitionController)) as MenuTransitionController);
                }
                return this._MenuTransitionController;
            }
            set {
                this._MenuTransitionController = value;
            }
        }
        
        [Inject()]
        public virtual LoadingScreenController LoadingScreenController {
            get {
                if ((this._LoadingScreenController == null)) {
                    this._LoadingScreenController = (this.Container.CreateInstance(typeof(LoadingScreenController)) as LoadingScreenController);
                }
                return this._LoadingScreenController;
            }
            set {
                this._LoadingScreenController = value;
            }
        }
        
        /// <summary>
        /// Pairs with RaceRewardViewModel, whose manager Load registers just before this
        /// controller.
        /// </summary>
        [Inject()]
        public virtual RaceRewardController RaceRewardController {
            get {
                if ((this._RaceRewardController == null)) {
                    this._RaceRewardController = (this.Container.CreateInstance(typeof(RaceRewardController)) as RaceRewardController);
                }
                return this._RaceRewardController;
            }
            set {
                this._RaceRewardController = value;
            }
        }
        
        /// <summary>
        /// RaceManagementSystemLoaderBase reads its own property of this type. Each loader may
        /// therefore create a separate instance unless both receive the same injected one.
        /// </summary>
        [Inject()]
        public virtual RacerController RacerController {
            get {
                if ((this._RacerController == null)) {
                    this._RacerController = (this.Container.CreateInstance(typeof(RacerController)) as RacerController);
                }
                return this._RacerController;
            }
            set {
                this._RacerController = value;
            }
        }
        
        [Inject()]
        public virtual RacerListController RacerListController {
            get {
                if ((this._RacerListController == null)) {
                    this._RacerListController = (this.Container.CreateInstance(typeof(RacerListController)) as RacerListController);
                }
                return this._RacerListController;
            }
            set {
                this._RacerListController = value;
            }
        }
        
        [Inject()]
        public virtual BackButtonController BackButtonController {
            get {
                if ((this._BackButtonController == null)) {
                    this._BackButtonController = (this.Container.CreateInstance(typeof(BackButtonController)) as BackButtonController);
                }
                return this._BackButtonController;
            }
            set {
                this._BackButtonController = value;
            }
        }
        
        [Inject()]
        public virtual TunerDataController TunerDataController {
            get {
                if ((this._TunerDataController == null)) {
                    this._TunerDataController = (this.Container.CreateInstance(typeof(TunerDataController)) as TunerDataController);
                }
                return this._TunerDataController;
            }
            set {
                this._TunerDataController = value;
            }
        }
        
        /// <summary>
        /// Lazy like the others; this property does not depend on TunerDataController being created
        /// first.
        /// </summary>
        [Inject()]
        public virtual TunerDataManagerController TunerDataManagerController {
            get {
                if ((this._TunerDataManagerController == null)) {
                    this._TunerDataManagerController = (this.Container.CreateInstance(typeof(TunerDataManagerController)) as TunerDataManagerController);
                }
                return this._TunerDataManagerController;
            }
            set {
                this._TunerDataManagerController = value;
            }
        }
        
        [Inject()]
        public virtual GarageDisplayController GarageDisplayController {
            get {
                if ((this._GarageDisplayController == null)) {
                    this._GarageDisplayController = (this.Container.CreateInstance(typeof(GarageDisplayController)) as GarageDisplayController);
                }
                return this._GarageDisplayController;
            }
            set {
                this._GarageDisplayController = value;
            }
        }
        
        [Inject()]
        public virtual RewardedLinkButtonController RewardedLinkButtonController {
            get {
                if ((this._RewardedLinkButtonController == null)) {
                    this._RewardedLinkButtonController = (this.Container.CreateInstance(typeof(RewardedLinkButtonController)) as RewardedLinkButtonController);
                }
                return this._RewardedLinkButtonController;
            }
            set {
                this._RewardedLinkButtonController = value;
            }
        }
        
        /// <summary>
        /// Last of the lazy properties. Like the rest, it is usually first read inside Load.
        /// </summary>
        [Inject()]
        public virtual TrackRecordController TrackRecordController {
            get {
                if ((this._TrackRecordController == null)) {
                    this._TrackRecordController = (this.Container.CreateInstance(typeof(TrackRecordController)) as TrackRecordController);
                }
                return this._TrackRecordController;
            }
            set {
                this._TrackRecordController = value;
            }
        }
        
        /// <summary>
        /// Every call creates a new ViewModelManager for each view model, while controllers come
        /// from the cached fields. Calling Load twice therefore registers fresh managers with the
        /// same controller instances.
        /// </summary>
        public override void Load() {
            // Example: adding a controller X needs a backing field, a lazy injectable property
            // like those above, and two lines here. The first registers ViewModelManager for
            // XViewModel and the second registers X from its property.
            this.Container.RegisterViewModelManager<ProgressiveActorViewModel>(new ViewModelManager<ProgressiveActorViewModel>());
            this.Container.RegisterController<ProgressiveActorController>(this.ProgressiveActorController);
            this.Container.RegisterViewModelManager<ProgressiveStatViewModel>(new ViewModelManager<ProgressiveStatViewModel>());
            this.Container.RegisterController<ProgressiveStatController>(this.ProgressiveStatController);
            this.Container.RegisterViewModelManager<InventoryResourceViewModel>(new ViewModelManager<InventoryResourceViewModel>());
            this.Container.RegisterController<InventoryResourceController>(this.InventoryResourceController);
            this.Container.RegisterViewModelManager<MenuTransitionViewModel>(new ViewModelManager<MenuTransitionViewModel>());
            this.Container.RegisterController<MenuTransitionController>(this.MenuTransitionController);
            this.Container.RegisterViewModelManager<LoadingScreenViewModel>(new ViewModelManager<LoadingScreenViewModel>());
            this.Container.RegisterController<LoadingScreenController>(this.LoadingScreenController);
            this.Container.RegisterViewModelManager<RaceRewardViewModel>(new ViewModelManager<RaceRewardViewModel>());
            this.Container.RegisterController<RaceRewardController>(this.RaceRewardController);
            // Registers the same view model and controller types that
            // RaceManagementSystemLoaderBase registers, but with this loader's own manager and
            // controller instance.
            this.Container.RegisterViewModelManager<RacerViewModel>(new ViewModelManager<RacerViewModel>());
            this.Container.RegisterController<RacerController>(this.RacerController);
            this.Container.RegisterViewModelManager<RacerListViewModel>(new ViewModelManager<RacerListViewModel>());
            this.Container.RegisterController<RacerListController>(this.RacerListController);
            this.Container.RegisterViewModelManager<BackButtonViewModel>(new ViewModelManager<BackButtonViewModel>());
            this.Container.RegisterController<BackButtonController>(this.BackButtonController);
            this.Container.RegisterViewModelManager<TunerDataViewModel>(new ViewModelManager<TunerDataViewModel>());
            this.Container.RegisterController<TunerDataController>(this.TunerDataController);
            this.Container.RegisterViewModelManager<TunerDataManagerViewModel>(new ViewModelManager<TunerDataManagerViewModel>());
            this.Container.RegisterController<TunerDataManagerController>(this.TunerDataManagerController);
            this.Container.RegisterViewModelManager<GarageDisplayViewModel>(new ViewModelManager<GarageDisplayViewModel>());
            this.Container.RegisterController<GarageDisplayController>(this.GarageDisplayController);
            this.Container.RegisterViewModelManager<RewardedLinkButtonViewModel>(new ViewModelManager<RewardedLinkButtonViewModel>());
            this.Container.RegisterController<RewardedLinkButtonController>(this.RewardedLinkButtonController);
            this.Container.RegisterViewModelManager<TrackRecordViewModel>(new ViewModelManager<TrackRecordViewModel>());
            this.Container.RegisterController<TrackRecordController>(this.TrackRecordController);
        }
    }
}

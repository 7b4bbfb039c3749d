/*
 * Registers four race controllers in the shared uFrame container, each paired with a view-model
 * manager for its view model. Each controller property carries an Inject attribute. If nothing has
 * been put into it when it is read, the getter creates the instance through the container and
 * caches it. Load reads the properties, so it always registers a controller, either one that was
 * injected or one that was just built.
 */
namespace Draterex {
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM;
    
    
    public class RaceManagementSystemLoaderBase : SystemLoader {
        
        /// <summary>
        /// Backing fields for the lazy properties below. Each stays null until injection, a setter
        /// call or the first getter read fills it.
        /// </summary>
        private RaceController _RaceController;
        
        private RaceManagerController _RaceManagerController;
        
        private RacerController _RacerController;
        
        private TunerRaceController _TunerRaceController;
        
        [Inject()]
        public virtual RaceController RaceController {
            get {
                if ((this._RaceController == null)) {
                    this._RaceController = (this.Container.CreateInstance(typeof(RaceController)) as RaceController);
                }
                return this._RaceController;
            }
            set {
                this._RaceController = value;
            }
        }
        
        [Inject()]
        public virtual RaceManagerController RaceManagerController {
            get {
                if ((this._RaceManagerController == null)) {
                    this._RaceManagerController = (this.Container.CreateInstance(typeof(RaceManagerController)) as RaceManagerController);
                }
                return this._RaceManagerController;
            }
            set {
                this._RaceManagerController = value;
            }
        }
        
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
        public virtual TunerRaceController TunerRaceController {
            get {
                if ((this._TunerRaceController == null)) {
                    this._TunerRaceController = (this.Container.CreateInstance(typeof(TunerRaceController)) as TunerRaceController);
                }
                return this._TunerRaceController;
            }
            set {
                this._TunerRaceController = value;
            }
        }
        
        /// <summary>
        /// Every call creates a new ViewModelManager for each view model, while the controllers
        /// come from the cached fields. Calling Load twice therefore registers fresh managers but
        /// the same controller instances. Each manager is registered just before its controller.
        /// </summary>
        public override void Load() {
            this.Container.RegisterViewModelManager<RaceViewModel>(new ViewModelManager<RaceViewModel>());
            this.Container.RegisterController<RaceController>(this.RaceController);
            this.Container.RegisterViewModelManager<RaceManagerViewModel>(new ViewModelManager<RaceManagerViewModel>());
            this.Container.RegisterController<RaceManagerController>(this.RaceManagerController);
            this.Container.RegisterViewModelManager<RacerViewModel>(new ViewModelManager<RacerViewModel>());
            this.Container.RegisterController<RacerController>(this.RacerController);
            this.Container.RegisterViewModelManager<TunerRaceViewModel>(new ViewModelManager<TunerRaceViewModel>());
            this.Container.RegisterController<TunerRaceController>(this.TunerRaceController);
        }
    }
}

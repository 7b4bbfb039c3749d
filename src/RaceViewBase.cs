namespace Draterex {
    using Draterex;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using UnityEngine.Serialization;
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.Attributes;
    using uFrame.MVVM.Bindings;
    
    
    /// <summary>
    /// Editor-configured base view for a race entry. It seeds a RaceViewModel from serialized
    /// fields, forwards property changes to virtual hooks for subclasses, and pushes select-race
    /// commands onto the model's SelectRace stream.
    /// </summary>
    public class RaceViewBase : uFrame.MVVM.ViewBase {
        
        /// <summary>
        /// This value will be assigned to the property of the same name when the view model is initialized.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public string _Name;
        
        /// <summary>
        /// This value will be assigned to the property of the same name when the view model is initialized.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public int _Competitors;
        
        /// <summary>
        /// This value will be assigned to the property of the same name when the view model is initialized.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public Difficulty _Difficulty;
        
        /// <summary>
        /// This value will be assigned to the property of the same name when the view model is initialized.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public string _LevelName;
        
        /// <summary>
        /// This value will be assigned to the property of the same name when the view model is initialized.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public RaceType _Type;
        
        /// <summary>
        /// If set to true then the view will update the competitors property ONLY when it has changed.
        /// </summary>
        [FormerlySerializedAs("_CompetitorsonlyWhenChanged")]
        [UFGroup("Competitors")]
        [SerializeField()]
        [HideInInspector()]
        protected bool _CompetitorsOnlyWhenChanged;
        
        /// <summary>
        /// If set to true then the view will update the difficulty property ONLY when it has changed.
        /// </summary>
        [FormerlySerializedAs("_DifficultyonlyWhenChanged")]
        [HideInInspector()]
        [UFGroup("Difficulty")]
        [SerializeField()]
        protected bool _DifficultyOnlyWhenChanged;
        
        /// <summary>
        /// If set to true then the view will update the level name property ONLY when it has changed.
        /// </summary>
        [FormerlySerializedAs("_LevelNameonlyWhenChanged")]
        [HideInInspector()]
        [UFGroup("LevelName")]
        [SerializeField()]
        protected bool _LevelNameOnlyWhenChanged;
        
        /// <summary>
        /// If set to true then the view will update the name property ONLY when it has changed.
        /// </summary>
        [FormerlySerializedAs("_NameonlyWhenChanged")]
        [HideInInspector()]
        [UFGroup("Name")]
        [SerializeField()]
        protected bool _NameOnlyWhenChanged;
        
        /// <summary>
        /// If set to true then the view subscribes to the competitors property.
        /// </summary>
        [UFToggleGroup("Competitors")]
        [HideInInspector()]
        public bool _BindCompetitors = true;
        
        /// <summary>
        /// If set to true then the view subscribes to the difficulty property.
        /// </summary>
        [UFToggleGroup("Difficulty")]
        [HideInInspector()]
        public bool _BindDifficulty = true;
        
        /// <summary>
        /// If set to true then the view subscribes to the level name property.
        /// </summary>
        [UFToggleGroup("LevelName")]
        [HideInInspector()]
        public bool _BindLevelName = true;
        
        /// <summary>
        /// If set to true then the view subscribes to the name property.
        /// </summary>
        [UFToggleGroup("Name")]
        [HideInInspector()]
        public bool _BindName = true;
        
        /// <summary>
        /// The default identifier of the view model that is bound to this view.
        /// </summary>
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }

        /// <summary>
        /// The type of the view model that is bound to this view.
        /// </summary>
        public override System.Type ViewModelType {
            get {
                // InitializeViewModel and Race both cast to RaceViewModel, so this must stay in
                // step with those casts or they throw InvalidCastException.
                return typeof(RaceViewModel);
            }
        }
        
        public RaceViewModel Race {
            get {
                // The cast throws if the bound object is another view model type. A null
                // ViewModelObject stays null, and then the Race.XProperty reads in Bind and the
                // command methods throw.
                return ((RaceViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// This method is responsible for initializing the view model the view is bound to.
        /// </summary>
        /// <param name="model"></param>
        protected override void InitializeViewModel(uFrame.MVVM.ViewModel model) {
            var viewModel = ((RaceViewModel)(model));
            // The base setup runs first and the serialized editor values are assigned after it, so
            // within this method they are the last values written to the view model.
            base.InitializeViewModel(viewModel);
            viewModel.Name = this._Name;
            viewModel.Competitors = this._Competitors;
            viewModel.Difficulty = this._Difficulty;
            viewModel.LevelName = this._LevelName;
            // Type is only copied here; Bind has no subscription or changed hook for it, so later
            // changes to Type reach no callback in this class.
            viewModel.Type = this._Type;
        }
        
        /// <summary>
        /// This method is where the view subscribes to the various properties of the view model.
        /// </summary>
        public override void Bind() {
            base.Bind();
            // Each binding is skipped when its toggle is off, and the matching Changed hook is
            // then never called. The third argument passes that property's only-when-changed flag.
            if (this._BindCompetitors) {
                this.BindProperty(Race.CompetitorsProperty, this.CompetitorsChanged, _CompetitorsOnlyWhenChanged);
            }
            if (this._BindDifficulty) {
                this.BindProperty(Race.DifficultyProperty, this.DifficultyChanged, _DifficultyOnlyWhenChanged);
            }
            if (this._BindLevelName) {
                this.BindProperty(Race.LevelNameProperty, this.LevelNameChanged, _LevelNameOnlyWhenChanged);
            }
            if (this._BindName) {
                this.BindProperty(Race.NameProperty, this.NameChanged, _NameOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// Called when the Competitors property changes on the view model.
        /// </summary>
        public virtual void CompetitorsChanged(int arg1) {
        }
        
        /// <summary>
        /// Called when the Difficulty property changes on the view model.
        /// </summary>
        public virtual void DifficultyChanged(Difficulty arg1) {
        }
        
        /// <summary>
        /// Called when the LevelName property changes on the view model.
        /// </summary>
        public virtual void LevelNameChanged(string arg1) {
        }
        
        /// <summary>
        /// Called when the Name property changes on the view model.
        /// </summary>
        public virtual void NameChanged(string arg1) {
        }
        
        /// <summary>
        /// Executes the command without any arguments.
        /// </summary>
        public virtual void ExecuteSelectRace() {
            // The parameterless overload builds a fresh command, so callers without a command
            // object still send one with this view's model as Sender.
            SelectRaceCommand command = new SelectRaceCommand();
            command.Sender = Race;
            Race.SelectRace.OnNext(command);
        }
        
        /// <summary>
        /// Executes the given command.
        /// </summary>
        public virtual void ExecuteSelectRace(SelectRaceCommand command) {
            // Any Sender already set on the passed command is overwritten with this view's model.
            // A null command throws here, before anything is sent.
            command.Sender = Race;
            Race.SelectRace.OnNext(command);
        }
    }
}

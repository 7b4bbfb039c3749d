/*
 * Defines the game's core model and view layers plus a small store system, built on uFrame's MVVM,
 * dependency injection and event tools. GameCoreViewModelBase holds a player name and a game state
 * machine, and each of its command signals pushes one transition into that machine.
 * GameCoreViewBase listens to those commands and to state changes and sends them to overridable
 * hooks. WorldObjectViewModelBase and its view carry a position, rotation, velocity and active
 * flag. For the store, StoreItemControllerBase creates and tracks store item view models,
 * GameStoreService turns an upgrade purchase event into a gold charge plus a published
 * ActorProgress, and GameStoreSystemLoaderBase registers the item manager and controller with the
 * container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using iRDS;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using Invert.StateMachine;
using Stores;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Serialization;
using UnityEngine.UI;
namespace Draterex
{
    
    /// <summary>
    /// Holds a player name and a game state machine, and maps six command signals onto machine
    /// transitions. None of the signals or properties exist until Bind runs, so every accessor that
    /// reads through them needs Bind to have run first.
    /// </summary>
    public class GameCoreViewModelBase : ViewModel {
        
        /// <summary>
        /// Created in Bind. Until then the GameState accessor dereferences null and throws
        /// NullReferenceException.
        /// </summary>
        private GameStateMachine _GameStateProperty;
        
        private P<string> _PlayerNameProperty;
        
        private Signal<StartGameCommand> _StartGame;
        
        private Signal<PauseGameCommand> _PauseGame;
        
        private Signal<UnpauseGameCommand> _UnpauseGame;
        
        private Signal<FinishGameCommand> _FinishGame;
        
        private Signal<ReloadGameCommand> _ReloadGame;
        
        private Signal<SetupGameCommand> _SetupGame;
        
        public GameCoreViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual GameStateMachine GameStateProperty {
            get {
                return this._GameStateProperty;
            }
            set {
                this._GameStateProperty = value;
            }
        }
        
        /// <summary>
        /// Reads or replaces the machine's current state through its Value, so callers see the
        /// State object, not the machine.
        /// </summary>
        public virtual Invert.StateMachine.State GameState {
            get {
                return this.GameStateProperty.Value;
            }
            set {
                this.GameStateProperty.Value = value;
            }
        }
        
        public virtual P<string> PlayerNameProperty {
            get {
                return this._PlayerNameProperty;
            }
            set {
                this._PlayerNameProperty = value;
            }
        }
        
        public virtual string PlayerName {
            get {
                return this.PlayerNameProperty.Value;
            }
            set {
                this.PlayerNameProperty.Value = value;
            }
        }
        
        public virtual Signal<StartGameCommand> StartGame {
            get {
                return this._StartGame;
            }
            set {
                this._StartGame = value;
            }
        }
        
        public virtual Signal<PauseGameCommand> PauseGame {
            get {
                return this._PauseGame;
            }
            set {
                this._PauseGame = value;
            }
        }
        
        public virtual Signal<UnpauseGameCommand> UnpauseGame {
            get {
                return this._UnpauseGame;
            }
            set {
                this._UnpauseGame = value;
            }
        }
        
        public virtual Signal<FinishGameCommand> FinishGame {
            get {
                return this._FinishGame;
            }
            set {
                this._FinishGame = value;
            }
        }
        
        public virtual Signal<ReloadGameCommand> ReloadGame {
            get {
                return this._ReloadGame;
            }
            set {
                this._ReloadGame = value;
            }
        }
        
        public virtual Signal<SetupGameCommand> SetupGame {
            get {
                return this._SetupGame;
            }
            set {
                this._SetupGame = value;
            }
        }
        
        /// <summary>
        /// Order matters here: the signals and the state machine must both exist before the
        /// subscriptions below can reach them. Each subscription ignores the command's contents and
        /// just pushes true into one transition, so any sender's command has the same effect.
        /// </summary>
        public override void Bind() {
            base.Bind();
            this.StartGame = new Signal<StartGameCommand>(this);
            this.PauseGame = new Signal<PauseGameCommand>(this);
            this.UnpauseGame = new Signal<UnpauseGameCommand>(this);
            this.FinishGame = new Signal<FinishGameCommand>(this);
            this.ReloadGame = new Signal<ReloadGameCommand>(this);
            this.SetupGame = new Signal<SetupGameCommand>(this);
            this._PlayerNameProperty = new P<string>(this, "PlayerName");
            this._GameStateProperty = new GameStateMachine(this, "GameState");
            // StartGame fires GameStart. Whether the machine moves depends on its current state
            // and is handled inside GameStateMachine.
            this.StartGame.Subscribe<StartGameCommand>(_ => {
                    this.GameStateProperty.GameStart.OnNext(true);
                });
            this.PauseGame.Subscribe<PauseGameCommand>(_ => {
                    this.GameStateProperty.GamePause.OnNext(true);
                });
            this.UnpauseGame.Subscribe<UnpauseGameCommand>(_ => {
                    this.GameStateProperty.GameUnpause.OnNext(true);
                });
            this.FinishGame.Subscribe<FinishGameCommand>(_ => {
                    this.GameStateProperty.GameFinish.OnNext(true);
                });
            // ReloadGame drives the GameReset transition; no transition is named after reload.
            this.ReloadGame.Subscribe<ReloadGameCommand>(_ => {
                    this.GameStateProperty.GameReset.OnNext(true);
                });
            // SetupGame drives GameSetup. This is the only command that the view base neither
            // binds nor gives an executed hook.
            this.SetupGame.Subscribe<SetupGameCommand>(_ => {
                    this.GameStateProperty.GameSetup.OnNext(true);
                });
        }
        
        /// <summary>
        /// These view-model Execute methods send a new command without setting Sender. The view's
        /// Execute methods below fill Sender in.
        /// </summary>
        public virtual void ExecuteStartGame() {
            this.StartGame.OnNext(new StartGameCommand());
        }
        
        public virtual void ExecutePauseGame() {
            this.PauseGame.OnNext(new PauseGameCommand());
        }
        
        public virtual void ExecuteUnpauseGame() {
            this.UnpauseGame.OnNext(new UnpauseGameCommand());
        }
        
        public virtual void ExecuteFinishGame() {
            this.FinishGame.OnNext(new FinishGameCommand());
        }
        
        public virtual void ExecuteReloadGame() {
            this.ReloadGame.OnNext(new ReloadGameCommand());
        }
        
        public virtual void ExecuteSetupGame() {
            this.SetupGame.OnNext(new SetupGameCommand());
        }
        
        /// <summary>
        /// Only the game state is persisted; PlayerName is neither written nor read. Write stores
        /// the state's Name under the key "GameState", and Read passes that same string to
        /// SetState, so both sides must keep the key and naming in step.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            this._GameStateProperty.SetState(stream.DeserializeString("GameState"));
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeString("GameState", this.GameState.Name);
        }
        
        /// <summary>
        /// Registers the six commands under the same names as their signal properties. A
        /// ParameterType of void marks each as taking no argument.
        /// </summary>
        protected override void FillCommands(List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("StartGame", this.StartGame) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("PauseGame", this.PauseGame) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("UnpauseGame", this.UnpauseGame) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("FinishGame", this.FinishGame) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("ReloadGame", this.ReloadGame) {
                        ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("SetupGame", this.SetupGame) {
                        ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(this._GameStateProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._PlayerNameProperty, false, false, false, false));
        }
    }
    
    /// <summary>
    /// Concrete view model with no additions. GameCoreViewBase.ViewModelType names this type, so
    /// views create this class rather than the base.
    /// </summary>
    public class GameCoreViewModel : GameCoreViewModelBase {
        
        public GameCoreViewModel(IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
    
    /// <summary>
    /// Carries a world object's position, rotation and velocity as Vector3 values and an active
    /// flag, plus one Deactivate signal. Nothing in this class subscribes to Deactivate, so it only
    /// does something once a listener is attached elsewhere.
    /// </summary>
    public class WorldObjectViewModelBase : ViewModel {
        
        private P<Vector3> _PositionProperty;
        
        private P<Vector3> _RotationProperty;
        
        private P<Vector3> _VelocityProperty;
        
        private P<bool> _ActiveProperty;
        
        private Signal<DeactivateCommand> _Deactivate;
        
        public WorldObjectViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual P<Vector3> PositionProperty {
            get {
                return this._PositionProperty;
            }
            set {
                this._PositionProperty = value;
            }
        }
        
        public virtual P<Vector3> RotationProperty {
            get {
                return this._RotationProperty;
            }
            set {
                this._RotationProperty = value;
            }
        }
        
        public virtual P<Vector3> VelocityProperty {
            get {
                return this._VelocityProperty;
            }
            set {
                this._VelocityProperty = value;
            }
        }
        
        public virtual P<bool> ActiveProperty {
            get {
                return this._ActiveProperty;
            }
            set {
                this._ActiveProperty = value;
            }
        }
        
        public virtual Vector3 Position {
            get {
                return this.PositionProperty.Value;
            }
            set {
                this.PositionProperty.Value = value;
            }
        }
        
        public virtual Vector3 Rotation {
            get {
                return this.RotationProperty.Value;
            }
            set {
                this.RotationProperty.Value = value;
            }
        }
        
        public virtual Vector3 Velocity {
            get {
                return this.VelocityProperty.Value;
            }
            set {
                this.VelocityProperty.Value = value;
            }
        }
        
        public virtual bool Active {
            get {
                return this.ActiveProperty.Value;
            }
            set {
                this.ActiveProperty.Value = value;
            }
        }
        
        public virtual Signal<DeactivateCommand> Deactivate {
            get {
                return this._Deactivate;
            }
            set {
                this._Deactivate = value;
            }
        }
        
        /// <summary>
        /// Creates the signal and the four properties. The Position, Rotation, Velocity and Active
        /// accessors dereference these, so they throw before Bind.
        /// </summary>
        public override void Bind() {
            base.Bind();
            this.Deactivate = new Signal<DeactivateCommand>(this);
            this._PositionProperty = new P<Vector3>(this, "Position");
            this._RotationProperty = new P<Vector3>(this, "Rotation");
            this._VelocityProperty = new P<Vector3>(this, "Velocity");
            this._ActiveProperty = new P<bool>(this, "Active");
        }
        
        public virtual void ExecuteDeactivate() {
            this.Deactivate.OnNext(new DeactivateCommand());
        }
        
        /// <summary>
        /// Reads the four values in the same order and under the same keys that Write uses. Each
        /// one goes through its property setter, so property subscribers see the restored values.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            this.Position = stream.DeserializeVector3("Position");
            this.Rotation = stream.DeserializeVector3("Rotation");
            this.Velocity = stream.DeserializeVector3("Velocity");
            this.Active = stream.DeserializeBool("Active");
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeVector3("Position", this.Position);
            stream.SerializeVector3("Rotation", this.Rotation);
            stream.SerializeVector3("Velocity", this.Velocity);
            stream.SerializeBool("Active", this.Active);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("Deactivate", this.Deactivate) {
                        ParameterType = typeof(void)});
        }
        
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(this._PositionProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._RotationProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._VelocityProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._ActiveProperty, false, false, false, false));
        }
    }
    
    public class WorldObjectViewModel : WorldObjectViewModelBase {
        
        public WorldObjectViewModel(IEventAggregator aggregator) : 
                base(aggregator) {
        }
    }
    
    /// <summary>
    /// View side of the game core. Inspector fields seed the view model, and per-command toggles
    /// decide which bindings Bind creates.
    /// </summary>
    public class GameCoreViewBase : ViewBase {
        
        /// <summary>
        /// Copied into the view model's PlayerName in InitializeViewModel, so it only sets the
        /// starting value.
        /// </summary>
        [SerializeField()]
        [UFGroup("View Model Properties")]
        [HideInInspector()]
        public string _PlayerName;
        
        /// <summary>
        /// Passed as the last argument of BindStateProperty. FormerlySerializedAs lets Unity load
        /// values saved under the older field name.
        /// </summary>
        [SerializeField()]
        [UFGroup("GameState")]
        [FormerlySerializedAs("_GameStateonlyWhenChanged")]
        [HideInInspector()]
        protected bool _GameStateOnlyWhenChanged;
        
        /// <summary>
        /// Each toggle defaults to true, so every listed binding is made unless it is switched off
        /// in the inspector. Bind attaches no SetupGame callback, and there is no toggle for it.
        /// </summary>
        [UFToggleGroup("FinishGame")]
        [HideInInspector()]
        public bool _BindFinishGame = true;
        
        [UFToggleGroup("PauseGame")]
        [HideInInspector()]
        public bool _BindPauseGame = true;
        
        [UFToggleGroup("ReloadGame")]
        [HideInInspector()]
        public bool _BindReloadGame = true;
        
        [UFToggleGroup("StartGame")]
        [HideInInspector()]
        public bool _BindStartGame = true;
        
        [UFToggleGroup("UnpauseGame")]
        [HideInInspector()]
        public bool _BindUnpauseGame = true;
        
        [UFToggleGroup("GameState")]
        [HideInInspector()]
        public bool _BindGameState = true;
        
        public override string DefaultIdentifier {
            get {
                return "GameCore";
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(GameCoreViewModel);
            }
        }
        
        /// <summary>
        /// Hard cast of the bound view model. If a non-null view model of another type is bound,
        /// this throws InvalidCastException.
        /// </summary>
        public GameCoreViewModel GameCore {
            get {
                return ((GameCoreViewModel)(this.ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            GameCoreViewModel viewModel = ((GameCoreViewModel)(model));
            viewModel.PlayerName = this._PlayerName;
        }
        
        /// <summary>
        /// Each enabled toggle routes the matching command's executions to its Executed hook. The
        /// state binding sends every state change, or only actual changes depending on
        /// _GameStateOnlyWhenChanged, to GameStateChanged.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (this._BindFinishGame) {
                ViewBindings.BindCommandExecuted(this, this.GameCore.FinishGame, this.FinishGameExecuted);
            }
            if (this._BindPauseGame) {
                ViewBindings.BindCommandExecuted(this, this.GameCore.PauseGame, this.PauseGameExecuted);
            }
            if (this._BindReloadGame) {
                ViewBindings.BindCommandExecuted(this, this.GameCore.ReloadGame, this.ReloadGameExecuted);
            }
            if (this._BindStartGame) {
                ViewBindings.BindCommandExecuted(this, this.GameCore.StartGame, this.StartGameExecuted);
            }
            if (this._BindUnpauseGame) {
                ViewBindings.BindCommandExecuted(this, this.GameCore.UnpauseGame, this.UnpauseGameExecuted);
            }
            if (this._BindGameState) {
                ViewBindings.BindStateProperty<Invert.StateMachine.State>(this, this.GameCore.GameStateProperty, this.GameStateChanged, this._GameStateOnlyWhenChanged);
            }
        }
        
        public virtual void FinishGameExecuted(FinishGameCommand command) {
        }
        
        public virtual void PauseGameExecuted(PauseGameCommand command) {
        }
        
        public virtual void ReloadGameExecuted(ReloadGameCommand command) {
        }
        
        public virtual void StartGameExecuted(StartGameCommand command) {
        }
        
        public virtual void UnpauseGameExecuted(UnpauseGameCommand command) {
        }
        
        /// <summary>
        /// Each type test is its own if, not else-if, so a state object matching several of these
        /// classes would fire several hooks. A state of any other type fires none.
        /// </summary>
        public virtual void GameStateChanged(Invert.StateMachine.State arg1) {
            if ((arg1 is GameReady)) {
                this.OnGameReady();
            }
            if ((arg1 is GameOver)) {
                this.OnGameOver();
            }
            if ((arg1 is GameOngoing)) {
                this.OnGameOngoing();
            }
            if ((arg1 is GamePaused)) {
                this.OnGamePaused();
            }
            if ((arg1 is GameSettingUp)) {
                this.OnGameSettingUp();
            }
        }
        
        public virtual void OnGameReady() {
        }
        
        public virtual void OnGameOver() {
        }
        
        public virtual void OnGameOngoing() {
        }
        
        public virtual void OnGamePaused() {
        }
        
        public virtual void OnGameSettingUp() {
        }
        
        /// <summary>
        /// Unlike the view model's Execute methods, these set Sender to the bound GameCore before
        /// pushing the command.
        /// </summary>
        public virtual void ExecuteStartGame() {
            this.GameCore.StartGame.OnNext(new StartGameCommand {
                        Sender = this.GameCore});
        }
        
        public virtual void ExecutePauseGame() {
            this.GameCore.PauseGame.OnNext(new PauseGameCommand {
                        Sender = this.GameCore});
        }
        
        public virtual void ExecuteUnpauseGame() {
            this.GameCore.UnpauseGame.OnNext(new UnpauseGameCommand {
                        Sender = this.GameCore});
        }
        
        public virtual void ExecuteFinishGame() {
            this.GameCore.FinishGame.OnNext(new FinishGameCommand {
                        Sender = this.GameCore});
        }
        
        public virtual void ExecuteReloadGame() {
            this.GameCore.ReloadGame.OnNext(new ReloadGameCommand {
                        Sender = this.GameCore});
        }
        
        public virtual void ExecuteSetupGame() {
            this.GameCore.SetupGame.OnNext(new SetupGameCommand {
                        Sender = this.GameCore});
        }
        
        /// <summary>
        /// These overloads overwrite any Sender already on the passed command with the bound
        /// GameCore, then push it through the same signal.
        /// </summary>
        public virtual void ExecuteStartGame(StartGameCommand command) {
            command.Sender = this.GameCore;
            this.GameCore.StartGame.OnNext(command);
        }
        
        public virtual void ExecutePauseGame(PauseGameCommand command) {
            command.Sender = this.GameCore;
            this.GameCore.PauseGame.OnNext(command);
        }
        
        public virtual void ExecuteUnpauseGame(UnpauseGameCommand command) {
            command.Sender = this.GameCore;
            this.GameCore.UnpauseGame.OnNext(command);
        }
        
        public virtual void ExecuteFinishGame(FinishGameCommand command) {
            command.Sender = this.GameCore;
            this.GameCore.FinishGame.OnNext(command);
        }
        
        public virtual void ExecuteReloadGame(ReloadGameCommand command) {
            command.Sender = this.GameCore;
            this.GameCore.ReloadGame.OnNext(command);
        }
        
        public virtual void ExecuteSetupGame(SetupGameCommand command) {
            command.Sender = this.GameCore;
            this.GameCore.SetupGame.OnNext(command);
        }
    }
    
    /// <summary>
    /// View side of a world object. Inspector fields seed all four view model values, but only
    /// Active is bound back to the view.
    /// </summary>
    public class WorldObjectViewBase : ViewBase {
        
        [SerializeField()]
        [UFGroup("View Model Properties")]
        [HideInInspector()]
        public Vector3 _Position;
        
        [SerializeField()]
        [UFGroup("View Model Properties")]
        [HideInInspector()]
        public Vector3 _Rotation;
        
        [SerializeField()]
        [UFGroup("View Model Properties")]
        [HideInInspector()]
        public Vector3 _Velocity;
        
        [SerializeField()]
        [UFGroup("View Model Properties")]
        [HideInInspector()]
        public bool _Active;
        
        /// <summary>
        /// Passed to BindProperty to choose between change-only notifications and all notifications
        /// for Active. The former serialized name keeps older saved values.
        /// </summary>
        [SerializeField()]
        [UFGroup("Active")]
        [FormerlySerializedAs("_ActiveonlyWhenChanged")]
        [HideInInspector()]
        protected bool _ActiveOnlyWhenChanged;
        
        [UFToggleGroup("Active")]
        [HideInInspector()]
        public bool _BindActive = true;
        
        /// <summary>
        /// Keeps the base identifier unchanged, unlike GameCoreViewBase, which supplies its own
        /// fixed name.
        /// </summary>
        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(WorldObjectViewModel);
            }
        }
        
        /// <summary>
        /// Hard cast like GameCore. A bound view model of another type throws InvalidCastException
        /// here.
        /// </summary>
        public WorldObjectViewModel WorldObject {
            get {
                return ((WorldObjectViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// Copies the four inspector values into the view model through its setters when the view
        /// creates or initializes it.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            WorldObjectViewModel viewModel = ((WorldObjectViewModel)(model));
            viewModel.Position = this._Position;
            viewModel.Rotation = this._Rotation;
            viewModel.Velocity = this._Velocity;
            viewModel.Active = this._Active;
        }
        
        /// <summary>
        /// Only Active gets a binding. Position, Rotation and Velocity changes in the view model do
        /// not reach this view through Bind.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (this._BindActive) {
                ViewBindings.BindProperty(this, this.WorldObject.ActiveProperty, this.ActiveChanged, this._ActiveOnlyWhenChanged);
            }
        }
        
        public virtual void ActiveChanged(bool arg1) {
        }
        
        public virtual void ExecuteDeactivate() {
            this.WorldObject.Deactivate.OnNext(new DeactivateCommand {
                        Sender = this.WorldObject});
        }
        
        /// <summary>
        /// Overwrites the command's Sender with the bound WorldObject before pushing it.
        /// </summary>
        public virtual void ExecuteDeactivate(DeactivateCommand command) {
            command.Sender = this.WorldObject;
            this.WorldObject.Deactivate.OnNext(command);
        }
    }
    
    public class GameCoreView : GameCoreViewBase {
    }
    
    /// <summary>
    /// Concrete world object view. Its overrides only defer to the base, and ActiveChanged stays
    /// empty, so toggling Active has no visible effect yet.
    /// </summary>
    public class WorldObjectView : WorldObjectViewBase {
        
        public override void ActiveChanged(bool arg1) {
        }
        
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
        }
        
        public override void Bind() {
            base.Bind();
        }
    }
    
    /// <summary>
    /// Command type taken by StoreItemControllerBase.PurchaseHandler. It adds nothing to
    /// ViewModelCommand, so any data it carries comes through Sender.
    /// </summary>
    public class PurchaseCommand : ViewModelCommand {
    }

    /// <summary>
    /// Creates store item view models, points each one's Purchase command at PurchaseHandler, and
    /// keeps the injected manager in step as items are initialized and disposed.
    /// </summary>
    public class StoreItemControllerBase : Controller {
        
        private uFrame.MVVM.IViewModelManager _StoreItemViewModelManager;
        
        /// <summary>
        /// Resolved by the container under the name "StoreItem". Initialize and DisposingViewModel
        /// dereference it, so it must be injected before either runs.
        /// </summary>
        [Inject("StoreItem")]
        public uFrame.MVVM.IViewModelManager StoreItemViewModelManager {
            get {
                return this._StoreItemViewModelManager;
            }
            set {
                this._StoreItemViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Built fresh on each read by filtering the manager's contents. Entries that are not
        /// StoreItemViewModel are skipped, and nothing is cached between reads.
        /// </summary>
        public IEnumerable<StoreItemViewModel> StoreItemViewModels {
            get {
                return System.Linq.Enumerable.OfType<StoreItemViewModel>(this.StoreItemViewModelManager);
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        /// <summary>
        /// Hard cast to StoreItemViewModel. Initializing any other view model type through this
        /// controller throws InvalidCastException.
        /// </summary>
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            this.InitializeStoreItem(((StoreItemViewModel)(viewModel)));
        }
        
        /// <summary>
        /// Uses a new GUID string as the identifier, so every call asks for a view model under a
        /// distinct identifier.
        /// </summary>
        public virtual StoreItemViewModel CreateStoreItem() {
            return ((StoreItemViewModel)(Create(System.Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new StoreItemViewModel(EventAggregator);
        }
        
        /// <summary>
        /// Assigning Action replaces any handler already set on the item's Purchase command. The
        /// item is then added to the manager so StoreItemViewModels can find it.
        /// </summary>
        public virtual void InitializeStoreItem(StoreItemViewModel viewModel) {
            viewModel.Purchase.Action = this.PurchaseHandler;
            StoreItemViewModelManager.Add(viewModel);
        }
        
        /// <summary>
        /// Removes disposed items from the manager so StoreItemViewModels stops listing them.
        /// </summary>
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            StoreItemViewModelManager.Remove(viewModel);
        }
        
        public virtual void Purchase(StoreItemViewModel viewModel) {
        }
        
        /// <summary>
        /// The as-cast yields null when Sender is missing or of another type, and Purchase then
        /// receives null. The base Purchase does nothing, so overrides must handle that case.
        /// </summary>
        public virtual void PurchaseHandler(PurchaseCommand command) {
            this.Purchase((command.Sender as StoreItemViewModel));
        }
    }
    
    public class StoreItemController : StoreItemControllerBase {
        
        public override void InitializeStoreItem(StoreItemViewModel viewModel) {
            base.InitializeStoreItem(viewModel);
        }
    }
    
    /// <summary>
    /// Subscribes both store events once in Setup. The base handlers are empty, so an event does
    /// nothing unless a subclass overrides its handler.
    /// </summary>
    public class GameStoreServiceBase : SystemServiceMonoBehavior {
        
        public override void Setup() {
            base.Setup();
            this.OnEvent<GameStorePurchase>().Subscribe<GameStorePurchase>(this.GameStorePurchaseHandler);
            this.OnEvent<StoreUpgradePurchase>().Subscribe<StoreUpgradePurchase>(this.StoreUpgradePurchaseHandler);
        }
        
        public virtual void GameStorePurchaseHandler(GameStorePurchase data) {
        }
        
        public virtual void StoreUpgradePurchaseHandler(StoreUpgradePurchase data) {
        }
    }
    
    /// <summary>
    /// Handles upgrade purchases using the injected progression and inventory services.
    /// GameStorePurchase still reaches only the empty base handler.
    /// </summary>
    public class GameStoreService : GameStoreServiceBase {
        
        [Inject()]
        public ProgressionService ProgressionService;
        
        [Inject()]
        public InventoryService InventoryService;
        
        public override void GameStorePurchaseHandler(GameStorePurchase data) {
            base.GameStorePurchaseHandler(data);
        }
        
        /// <summary>
        /// Leaves early if the stat is unknown, already at MaxLevel, or the gold removal fails.
        /// Gold is taken before the publish. Example: CurrentLevel 2, MaxLevel 5, NextLevelCost 100
        /// removes 100 Gold; if that succeeds, an ActorProgress with Progress 100 goes out for the
        /// same Owner and Stat.
        /// </summary>
        public override void StoreUpgradePurchaseHandler(StoreUpgradePurchase data) {
            base.StoreUpgradePurchaseHandler(data);
            ProgressiveStatViewModel progressiveStat = this.ProgressionService.GetProgressiveStat(data.Owner, data.Stat);
            if ((progressiveStat == null)) {
                return;
            }
            if ((progressiveStat.CurrentLevel == progressiveStat.MaxLevel)) {
                return;
            }
            // Gold always comes from the "Player" inventory, whatever Owner the event names. A
            // false result means nothing was charged and no progress is published.
            if ((false == this.InventoryService.RemoveResource("Player", "Gold", progressiveStat.NextLevelCost))) {
                return;
            }
            // The published progress amount equals the level cost just paid. Whoever consumes
            // ActorProgress on the event aggregator decides what that amount does to the stat.
            ActorProgress progress = new ActorProgress();
            progress.Actor = data.Owner;
            progress.Stat = data.Stat;
            progress.Progress = progressiveStat.NextLevelCost;
            this.Publish(progress);
        }
        
        public StoreItemViewModel GetStoreItem() {
            return this.CreateStoreItem();
        }
        
        /// <summary>
        /// Asks the service base for a StoreItemViewModel with a null identifier. GetStoreItem
        /// exposes this publicly.
        /// </summary>
        private StoreItemViewModel CreateStoreItem() {
            return this.CreateViewModel<StoreItemViewModel>(null);
        }
    }
    
    /// <summary>
    /// Payload for the GameStorePurchase event. No shown handler reads StoreID, because
    /// GameStoreService only calls the empty base handler.
    /// </summary>
    public class GameStorePurchaseBase {
        
        private int _StoreID;
        
        public int StoreID {
            get {
                return this._StoreID;
            }
            set {
                this._StoreID = value;
            }
        }
    }
    
    /// <summary>
    /// Payload for upgrade purchases. Owner and Stat together pick the progressive stat to upgrade
    /// and are copied unchanged into the published ActorProgress.
    /// </summary>
    public class StoreUpgradePurchaseBase {
        
        private string _Owner;
        
        private string _Stat;
        
        public string Owner {
            get {
                return this._Owner;
            }
            set {
                this._Owner = value;
            }
        }
        
        public string Stat {
            get {
                return this._Stat;
            }
            set {
                this._Stat = value;
            }
        }
    }
    
    public class GameStorePurchase : GameStorePurchaseBase {
    }
    
    public class StoreUpgradePurchase : StoreUpgradePurchaseBase {
    }
    
    /// <summary>
    /// Registers the store item view model manager and controller with the container when the
    /// system loads.
    /// </summary>
    public class GameStoreSystemLoaderBase : SystemLoader {
        
        private StoreItemController _StoreItemController;
        
        /// <summary>
        /// Marked for injection but also built on demand: if nothing was injected when it is first
        /// read, the getter asks the container for a new StoreItemController and caches it. Later
        /// reads return the same instance.
        /// </summary>
        [Inject()]
        public virtual StoreItemController StoreItemController {
            get {
                if ((this._StoreItemController == null)) {
                    this._StoreItemController = (this.Container.CreateInstance(typeof(StoreItemController)) as StoreItemController);
                }
                return this._StoreItemController;
            }
            set {
                this._StoreItemController = value;
            }
        }
        
        /// <summary>
        /// The manager is registered before the controller. Reading StoreItemController here also
        /// triggers its lazy creation if injection left it empty.
        /// </summary>
        public override void Load() {
            this.Container.RegisterViewModelManager<StoreItemViewModel>(new ViewModelManager<StoreItemViewModel>());
            this.Container.RegisterController(this.StoreItemController);
        }
    }
    
    public class GameStoreSystemLoader : GameStoreSystemLoaderBase {
        
        public override void Load() {
            base.Load();
        }
    }
}

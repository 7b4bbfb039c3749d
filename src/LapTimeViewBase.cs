/*
 * Connects a TMRCoreViewModel, registered under the identifier "TMRCore", to a Unity view.
 * InitializeViewModel seeds the race-state fields from serialized values, and resolves the
 * serialized Race view into its view model. Bind can subscribe to the Results collection and to
 * the StartTheRace and ReloadGame commands, each behind its own flag. Callbacks go to empty
 * virtual handlers. The Execute methods let UI code push commands into the model's command
 * streams, always stamping this view's model as Sender.
 */
namespace Draterex {
    using System;
    using System.Reactive;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using uFrame.Attributes;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Bindings;
    using uFrame.MVVM.Extentions;
    using uFrame.MVVM.Services;
    using uFrame.IOC;
    using UnityEngine;
    using UnityEngine.Serialization;
    
    
    public class LapTimeViewBase : uFrame.MVVM.ViewBase {
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public bool _RaceStarted;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public float _SkillMeter;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public float _SkillMeterMax;
        
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public float _SkillMeterDrain;
        
        /// <summary>
        /// This field holds a view, not a model. InitializeViewModel turns it into a RaceViewModel
        /// through ViewService.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public uFrame.MVVM.ViewBase _Race;
        
        /// <summary>
        /// Each of the three _Bind flags decides whether Bind makes its subscription. They default
        /// to true.
        /// </summary>
        [UFToggleGroup("Results")]
        [HideInInspector()]
        public bool _BindResults = true;
        
        [UFToggleGroup("StartTheRace")]
        [HideInInspector()]
        public bool _BindStartTheRace = true;
        
        [UFToggleGroup("ReloadGame")]
        [HideInInspector()]
        public bool _BindReloadGame = true;
        
        /// <summary>
        /// This is the fixed identifier "TMRCore", not the base value.
        /// </summary>
        public override string DefaultIdentifier {
            get {
                return "TMRCore";
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(TMRCoreViewModel);
            }
        }
        
        public TMRCoreViewModel TMRCore {
            get {
                return ((TMRCoreViewModel)(this.ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            TMRCoreViewModel tMRCore = ((TMRCoreViewModel)(model));
            tMRCore.RaceStarted = this._RaceStarted;
            tMRCore.SkillMeter = this._SkillMeter;
            tMRCore.SkillMeterMax = this._SkillMeterMax;
            tMRCore.SkillMeterDrain = this._SkillMeterDrain;
            // A null _Race gives a null Race. Because the result is cast with "as", a view whose
            // model is not a RaceViewModel also yields null instead of throwing.
            tMRCore.Race = this._Race == null ? null : ViewService.FetchViewModel(this._Race) as RaceViewModel;
        }
        
        public override void Bind() {
            base.Bind();
            if ((this._BindResults == true)) {
                // Results is bound as a collection, so additions and removals reach separate
                // handlers, one RaceResult per call.
                ViewBindings.BindCollection<RaceResult>(this, this.TMRCore.Results, this.ResultsOnAdd, this.ResultsOnRemove);
            }
            if ((this._BindStartTheRace == true)) {
                ViewBindings.BindCommandExecuted<StartTheRaceCommand>(this, this.TMRCore.StartTheRace, this.StartTheRaceExecuted);
            }
            if ((this._BindReloadGame == true)) {
                ViewBindings.BindCommandExecuted<ReloadGameCommand>(this, this.TMRCore.ReloadGame, this.ReloadGameExecuted);
            }
        }
        
        /// <summary>
        /// Empty collection hooks. A subclass overrides them to react to each RaceResult that is
        /// added or removed.
        /// </summary>
        public virtual void ResultsOnAdd(RaceResult arg1) {
        }
        
        public virtual void ResultsOnRemove(RaceResult arg1) {
        }
        
        /// <summary>
        /// Empty command hooks. They are called only when the matching flag was true at Bind time.
        /// </summary>
        public virtual void StartTheRaceExecuted(StartTheRaceCommand command) {
        }
        
        public virtual void ReloadGameExecuted(ReloadGameCommand command) {
        }
        
        /// <summary>
        /// Each parameterless Execute method sends a fresh command with this view's TMRCoreViewModel
        /// as Sender.
        /// </summary>
        public virtual void ExecuteFinishTheRace() {
            this.TMRCore.FinishTheRace.OnNext(new FinishTheRaceCommand() {
                    Sender = this.TMRCore});
        }
        
        public virtual void ExecuteStartTheRace() {
            this.TMRCore.StartTheRace.OnNext(new StartTheRaceCommand() {
                    Sender = this.TMRCore});
        }
        
        public virtual void ExecuteOpenPreRace() {
            this.TMRCore.OpenPreRace.OnNext(new OpenPreRaceCommand() {
                    Sender = this.TMRCore});
        }
        
        public virtual void ExecuteQuitRace() {
            this.TMRCore.QuitRace.OnNext(new QuitRaceCommand() {
                    Sender = this.TMRCore});
        }
        
        public virtual void ExecuteStartGame() {
            this.TMRCore.StartGame.OnNext(new StartGameCommand() {
                    Sender = this.TMRCore});
        }
        
        public virtual void ExecutePauseGame() {
            this.TMRCore.PauseGame.OnNext(new PauseGameCommand() {
                    Sender = this.TMRCore});
        }
        
        public virtual void ExecuteUnpauseGame() {
            this.TMRCore.UnpauseGame.OnNext(new UnpauseGameCommand() {
                    Sender = this.TMRCore});
        }
        
        public virtual void ExecuteFinishGame() {
            this.TMRCore.FinishGame.OnNext(new FinishGameCommand() {
                    Sender = this.TMRCore});
        }
        
        public virtual void ExecuteReloadGame() {
            this.TMRCore.ReloadGame.OnNext(new ReloadGameCommand() {
                    Sender = this.TMRCore});
        }
        
        public virtual void ExecuteSetupGame() {
            this.TMRCore.SetupGame.OnNext(new SetupGameCommand() {
                    Sender = this.TMRCore});
        }
        
        /// <summary>
        /// The overloads that take a command assign Sender before sending it. Any Sender the caller
        /// set is replaced by this view's model, while the command's other fields pass through
        /// untouched.
        /// </summary>
        public virtual void ExecuteFinishTheRace(FinishTheRaceCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.FinishTheRace.OnNext(command);
        }
        
        /// <summary>
        /// ActivateSkill and TrySkill have no parameterless form. ActivateSkill can only be sent
        /// through this overload with a ready-made command.
        /// </summary>
        public virtual void ExecuteActivateSkill(ActivateSkillCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.ActivateSkill.OnNext(command);
        }
        
        public virtual void ExecuteStartTheRace(StartTheRaceCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.StartTheRace.OnNext(command);
        }
        
        public virtual void ExecuteOpenPreRace(OpenPreRaceCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.OpenPreRace.OnNext(command);
        }
        
        public virtual void ExecuteQuitRace(QuitRaceCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.QuitRace.OnNext(command);
        }
        
        public virtual void ExecuteTrySkill(TrySkillCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.TrySkill.OnNext(command);
        }
        
        public virtual void ExecuteStartGame(StartGameCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.StartGame.OnNext(command);
        }
        
        public virtual void ExecutePauseGame(PauseGameCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.PauseGame.OnNext(command);
        }
        
        public virtual void ExecuteUnpauseGame(UnpauseGameCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.UnpauseGame.OnNext(command);
        }
        
        public virtual void ExecuteFinishGame(FinishGameCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.FinishGame.OnNext(command);
        }
        
        public virtual void ExecuteReloadGame(ReloadGameCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.ReloadGame.OnNext(command);
        }
        
        public virtual void ExecuteSetupGame(SetupGameCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.SetupGame.OnNext(command);
        }
        
        /// <summary>
        /// Builds a new TrySkillCommand carrying the given SkillType as Argument, with Sender set
        /// the same way as the other Execute methods.
        /// </summary>
        public virtual void ExecuteTrySkill(SkillType arg) {
            this.TMRCore.TrySkill.OnNext(new TrySkillCommand() {
                    Sender = this.TMRCore, 
                    Argument = arg});
        }
    }
}

/*
 * Connects a TMRCoreViewModel to a skill UI using the same "TMRCore" identifier and seeding as
 * LapTimeViewBase. Its bindings differ: it has none for Results. Instead, Bind subscribes to the
 * ActivateSkill, StartTheRace and ReloadGame commands and to the float SkillMeter property, each
 * behind its own flag. Handlers are empty virtual hooks for a subclass. The Execute methods write
 * this view's model into Sender before pushing each command into the model's matching stream. This
 * holds whether the command is built here or passed in.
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
    
    
    public class PlayerSkillsUIBase : uFrame.MVVM.ViewBase {
        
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
        /// This is a view reference that is resolved to a RaceViewModel during InitializeViewModel.
        /// Leave it empty to start the model with a null Race.
        /// </summary>
        [UFGroup("View Model Properties")]
        [SerializeField()]
        [HideInInspector()]
        public uFrame.MVVM.ViewBase _Race;
        
        [UFToggleGroup("ActivateSkill")]
        [HideInInspector()]
        public bool _BindActivateSkill = true;
        
        [UFToggleGroup("StartTheRace")]
        [HideInInspector()]
        public bool _BindStartTheRace = true;
        
        [UFToggleGroup("ReloadGame")]
        [HideInInspector()]
        public bool _BindReloadGame = true;
        
        /// <summary>
        /// When false, Bind skips the SkillMeter property subscription, so SkillMeterChanged is
        /// never called from this class.
        /// </summary>
        [UFToggleGroup("SkillMeter")]
        [HideInInspector()]
        public bool _BindSkillMeter = true;
        
        /// <summary>
        /// Forwarded as the last argument of BindProperty for SkillMeter. FormerlySerializedAs
        /// keeps values saved under the lowercase-"only" name.
        /// </summary>
        [UFGroup("SkillMeter")]
        [FormerlySerializedAs("_SkillMeteronlyWhenChanged")]
        [SerializeField()]
        [HideInInspector()]
        protected bool _SkillMeterOnlyWhenChanged;
        
        /// <summary>
        /// This returns the same fixed "TMRCore" identifier as LapTimeViewBase, not the base value.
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
        
        /// <summary>
        /// Casts ViewModelObject directly. A model of any other type throws here, and so do Bind
        /// and every Execute method that read it.
        /// </summary>
        public TMRCoreViewModel TMRCore {
            get {
                return ((TMRCoreViewModel)(this.ViewModelObject));
            }
        }
        
        /// <summary>
        /// Copies four serialized scalars into the model after base initialization. For example,
        /// _SkillMeterMax = 100 starts the model's SkillMeterMax at 100.
        /// </summary>
        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            TMRCoreViewModel tMRCore = ((TMRCoreViewModel)(model));
            tMRCore.RaceStarted = this._RaceStarted;
            tMRCore.SkillMeter = this._SkillMeter;
            tMRCore.SkillMeterMax = this._SkillMeterMax;
            tMRCore.SkillMeterDrain = this._SkillMeterDrain;
            // The "as" cast means that a view whose model is not a RaceViewModel leaves Race null,
            // just as a null _Race does.
            tMRCore.Race = this._Race == null ? null : ViewService.FetchViewModel(this._Race) as RaceViewModel;
        }
        
        /// <summary>
        /// base.Bind runs first, then up to four subscriptions. Unlike LapTimeViewBase, this class
        /// never subscribes to the Results collection.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if ((this._BindActivateSkill == true)) {
                ViewBindings.BindCommandExecuted<ActivateSkillCommand>(this, this.TMRCore.ActivateSkill, this.ActivateSkillExecuted);
            }
            if ((this._BindStartTheRace == true)) {
                ViewBindings.BindCommandExecuted<StartTheRaceCommand>(this, this.TMRCore.StartTheRace, this.StartTheRaceExecuted);
            }
            if ((this._BindReloadGame == true)) {
                ViewBindings.BindCommandExecuted<ReloadGameCommand>(this, this.TMRCore.ReloadGame, this.ReloadGameExecuted);
            }
            if ((this._BindSkillMeter == true)) {
                // SkillMeter is a float, so the handler receives float values, and the
                // only-when-changed flag is passed through as given.
                ViewBindings.BindProperty<float>(this, this.TMRCore.SkillMeterProperty, this.SkillMeterChanged, this._SkillMeterOnlyWhenChanged);
            }
        }
        
        /// <summary>
        /// Empty command hooks. A subclass fills them in, and they fire only for commands whose
        /// flag was true when Bind ran.
        /// </summary>
        public virtual void ActivateSkillExecuted(ActivateSkillCommand command) {
        }
        
        public virtual void StartTheRaceExecuted(StartTheRaceCommand command) {
        }
        
        public virtual void ReloadGameExecuted(ReloadGameCommand command) {
        }
        
        /// <summary>
        /// Empty property hook. It receives each SkillMeter value that the binding delivers.
        /// </summary>
        public virtual void SkillMeterChanged(float arg1) {
        }
        
        /// <summary>
        /// Each parameterless Execute sends a new command whose Sender is this view's
        /// TMRCoreViewModel.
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
        /// Each command overload assigns Sender before OnNext, so a Sender set by the caller never
        /// survives. All other fields on the command are left as they arrived.
        /// </summary>
        public virtual void ExecuteFinishTheRace(FinishTheRaceCommand command) {
            command.Sender = this.TMRCore;
            this.TMRCore.FinishTheRace.OnNext(command);
        }
        
        /// <summary>
        /// This is the only way in this class to send ActivateSkill, because no parameterless
        /// ExecuteActivateSkill exists.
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
        /// Wraps a SkillType in a new TrySkillCommand as its Argument. For example, passing one
        /// SkillType value sends exactly one command carrying that value.
        /// </summary>
        public virtual void ExecuteTrySkill(SkillType arg) {
            this.TMRCore.TrySkill.OnNext(new TrySkillCommand() {
                    Sender = this.TMRCore, 
                    Argument = arg});
        }
    }
}

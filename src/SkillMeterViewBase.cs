/*
 * Backs a second view over a TMRCoreViewModel that shares the identifier "TMRCore" and the same
 * model initialization as RacerListBase, but watches properties instead of command executions.
 * InitializeViewModel seeds the race flag, the three skill-meter floats and the Race reference
 * from serialized fields. Bind then subscribes SkillMeterChanged and SkillMeterMaxChanged to the
 * model's SkillMeter and SkillMeterMax properties, each behind its own toggle. The Execute methods
 * match RacerListBase's: they stamp the model as Sender and push commands into the model's streams
 * with OnNext.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Draterex
{
	public class SkillMeterViewBase : uFrame.MVVM.ViewBase {
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public bool _RaceStarted;
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public float _SkillMeter;
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public float _SkillMeterMax;
        
        /// <summary>
        /// FormerlySerializedAs keeps values saved under the older spelling of this field name. The
        /// flag is passed unchanged to BindProperty as its last argument.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("_SkillMeteronlyWhenChanged")]
        [HideInInspector]
        [UFGroup("SkillMeter")]
        protected bool _SkillMeterOnlyWhenChanged;
        
        [SerializeField]
        [FormerlySerializedAs("_SkillMeterMaxonlyWhenChanged")]
        [HideInInspector]
        [UFGroup("SkillMeterMax")]
        protected bool _SkillMeterMaxOnlyWhenChanged;
        
        /// <summary>
        /// _RaceStarted and _SkillMeterDrain are copied into the model but have no binding here,
        /// unlike SkillMeter and SkillMeterMax.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public float _SkillMeterDrain;
        
        /// <summary>
        /// Holds a view rather than a model; InitializeViewModel replaces it with that view's
        /// RaceViewModel.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public uFrame.MVVM.ViewBase _Race;
        
        /// <summary>
        /// Read only in Bind, so it must be set before Bind runs; when it is false,
        /// SkillMeterChanged is never bound.
        /// </summary>
        [UFToggleGroup("SkillMeter")]
        [HideInInspector]
		public bool _BindSkillMeter = true;
        
        [UFToggleGroup("SkillMeterMax")]
        [HideInInspector]
		public bool _BindSkillMeterMax = true;
        
		/// <summary>
		/// Returns the same fixed string as RacerListBase, which uses the same model type.
		/// </summary>
		public override string DefaultIdentifier { get { return "TMRCore"; } }
		
		public override Type ViewModelType { get { return typeof(TMRCoreViewModel); } }
		
		/// <summary>
		/// Casts on every read. Another model type throws InvalidCastException, and no model gives
		/// null.
		/// </summary>
		public TMRCoreViewModel TMRCore {
			get {
				return ((TMRCoreViewModel)(base.ViewModelObject));
			}
		}
		
		/// <summary>
		/// Copies values without any checks; for example, _SkillMeter 5 with _SkillMeterMax 4
		/// reaches the model as 5 and 4.
		/// </summary>
		protected override void InitializeViewModel(uFrame.MVVM.ViewModel model) {
			base.InitializeViewModel(model);
			TMRCoreViewModel casted = ((TMRCoreViewModel)(model));
			casted.RaceStarted = this._RaceStarted;
			casted.SkillMeter = this._SkillMeter;
			casted.SkillMeterMax = this._SkillMeterMax;
			casted.SkillMeterDrain = this._SkillMeterDrain;
			// A null _Race, including a destroyed Unity object, skips ViewService and leaves Race
			// null. A fetched model that is not a RaceViewModel also becomes null through the as
			// cast.
			casted.Race = (this._Race == null) ? null : (uFrame.MVVM.Services.ViewService.FetchViewModel(this._Race) as RaceViewModel);
        }
		
		public override void Bind() {
			base.Bind();
			if (this._BindSkillMeter) {
				// The two property bindings are independent, and each passes its own
				// OnlyWhenChanged flag.
				uFrame.MVVM.Bindings.ViewBindings.BindProperty(this, this.TMRCore.SkillMeterProperty, this.SkillMeterChanged, this._SkillMeterOnlyWhenChanged);
			}
			if (this._BindSkillMeterMax) {
				uFrame.MVVM.Bindings.ViewBindings.BindProperty(this, this.TMRCore.SkillMeterMaxProperty, this.SkillMeterMaxChanged, this._SkillMeterMaxOnlyWhenChanged);
			}
		}
		
		/// <summary>
		/// Empty hook that receives the new SkillMeter value; override it in a subclass to react.
		/// </summary>
		public virtual void SkillMeterChanged(float arg1) {
		}
		
		public virtual void SkillMeterMaxChanged(float arg1) {
		}
		
		/// <summary>
		/// The parameterless overloads create a fresh command on each call, and the set of commands
		/// matches RacerListBase one for one.
		/// </summary>
		public virtual void ExecuteFinishTheRace() {
			FinishTheRaceCommand command = new FinishTheRaceCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.FinishTheRace.OnNext(command);
		}
		
		public virtual void ExecuteStartTheRace() {
			StartTheRaceCommand command = new StartTheRaceCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.StartTheRace.OnNext(command);
		}
		
		public virtual void ExecuteOpenPreRace() {
			OpenPreRaceCommand command = new OpenPreRaceCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.OpenPreRace.OnNext(command);
		}
		
		public virtual void ExecuteQuitRace() {
			QuitRaceCommand command = new QuitRaceCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.QuitRace.OnNext(command);
		}
		
		public virtual void ExecuteStartGame() {
			StartGameCommand command = new StartGameCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.StartGame.OnNext(command);
		}
		
		public virtual void ExecutePauseGame() {
			PauseGameCommand command = new PauseGameCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.PauseGame.OnNext(command);
		}
		
		public virtual void ExecuteUnpauseGame() {
			UnpauseGameCommand command = new UnpauseGameCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.UnpauseGame.OnNext(command);
		}
		
		public virtual void ExecuteFinishGame() {
			FinishGameCommand command = new FinishGameCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.FinishGame.OnNext(command);
		}
		
		public virtual void ExecuteReloadGame() {
			ReloadGameCommand command = new ReloadGameCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.ReloadGame.OnNext(command);
		}
		
		public virtual void ExecuteSetupGame() {
			SetupGameCommand command = new SetupGameCommand();
			command.Sender = this.TMRCore;
			this.TMRCore.SetupGame.OnNext(command);
		}
		
		/// <summary>
		/// The overloads that take a command overwrite its Sender with this view's model before
		/// sending.
		/// </summary>
		public virtual void ExecuteFinishTheRace(FinishTheRaceCommand command) {
			command.Sender = this.TMRCore;
			this.TMRCore.FinishTheRace.OnNext(command);
		}
		
		/// <summary>
		/// There is no parameterless ActivateSkill overload, so callers must supply the command.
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
		
		/// <summary>
		/// Leaves Argument as the caller set it and replaces only Sender.
		/// </summary>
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
		/// Fills both fields; for example, passing skill s sends a TrySkillCommand with Argument s
		/// and Sender TMRCore.
		/// </summary>
		public virtual void ExecuteTrySkill(SkillType arg) {
			TrySkillCommand command = new TrySkillCommand();
			command.Sender = this.TMRCore;
			command.Argument = arg;
			this.TMRCore.TrySkill.OnNext(command);
		}
	}
}

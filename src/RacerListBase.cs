/*
 * Backs a view whose model is a TMRCoreViewModel, registered under the fixed identifier "TMRCore".
 * InitializeViewModel copies the serialized race-start flag and the three skill-meter floats into
 * the model, and resolves the _Race view reference to its RaceViewModel. Bind then attaches
 * execution hooks for four commands, each behind its own toggle. Every Execute method stamps the
 * model as Sender and pushes a command into the model's matching stream with OnNext, so a view
 * model must be attached before any of them is called.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Draterex
{
	public class RacerListBase : uFrame.MVVM.ViewBase {
        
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
        
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public float _SkillMeterDrain;
        
        /// <summary>
        /// Holds another view, not a model; InitializeViewModel swaps it for that view's view
        /// model.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        [UFGroup("View Model Properties")]
        public uFrame.MVVM.ViewBase _Race;
        
        /// <summary>
        /// The four toggles are read only inside Bind, so each must be set before Bind runs to take
        /// effect.
        /// </summary>
        [UFToggleGroup("StartTheRace")]
        [HideInInspector]
		public bool _BindStartTheRace = true;
        
        [UFToggleGroup("FinishTheRace")]
        [HideInInspector]
		public bool _BindFinishTheRace = true;
        
        [UFToggleGroup("ReloadGame")]
        [HideInInspector]
		public bool _BindReloadGame = true;
        
        [UFToggleGroup("StartGame")]
        [HideInInspector]
		public bool _BindStartGame = true;
        
		/// <summary>
		/// Replaces the base default with a fixed string; SkillMeterViewBase returns the same
		/// string for the same model type.
		/// </summary>
		public override string DefaultIdentifier { get { return "TMRCore"; } }
		
		public override Type ViewModelType { get { return typeof(TMRCoreViewModel); } }
		
		/// <summary>
		/// Casts on every read. A ViewModelObject of another type throws InvalidCastException. With
		/// no model attached this returns null, and every Execute method below then throws
		/// NullReferenceException.
		/// </summary>
		public TMRCoreViewModel TMRCore {
			get {
				return ((TMRCoreViewModel)(base.ViewModelObject));
			}
		}
		
		/// <summary>
		/// Copies inspector values straight across with no range check, so for example _SkillMeter
		/// 3 with _SkillMeterMax 2 reaches the model as 3 and 2.
		/// </summary>
		protected override void InitializeViewModel(uFrame.MVVM.ViewModel model) {
			base.InitializeViewModel(model);
			TMRCoreViewModel casted = ((TMRCoreViewModel)(model));
			casted.RaceStarted = this._RaceStarted;
			casted.SkillMeter = this._SkillMeter;
			casted.SkillMeterMax = this._SkillMeterMax;
			casted.SkillMeterDrain = this._SkillMeterDrain;
			// A null _Race, including a destroyed Unity object that compares equal to null, leaves
			// Race null without calling ViewService. A view whose model is not a RaceViewModel
			// also yields null because of the as cast.
			casted.Race = (this._Race == null) ? null : (uFrame.MVVM.Services.ViewService.FetchViewModel(this._Race) as RaceViewModel);
        }
		
		/// <summary>
		/// Only four of the twelve command streams this class writes to get a hook. OpenPreRace,
		/// QuitRace, PauseGame, UnpauseGame, FinishGame, SetupGame, ActivateSkill and TrySkill are
		/// sent but not observed here.
		/// </summary>
		public override void Bind() {
			base.Bind();
			if (this._BindStartTheRace) {
				uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted(this, this.TMRCore.StartTheRace, this.StartTheRaceExecuted);
			}
			if (this._BindFinishTheRace) {
				uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted(this, this.TMRCore.FinishTheRace, this.FinishTheRaceExecuted);
			}
			if (this._BindReloadGame) {
				uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted(this, this.TMRCore.ReloadGame, this.ReloadGameExecuted);
			}
			if (this._BindStartGame) {
				uFrame.MVVM.Bindings.ViewBindings.BindCommandExecuted(this, this.TMRCore.StartGame, this.StartGameExecuted);
			}
		}
		
		/// <summary>
		/// Empty hook that Bind registers with BindCommandExecuted; override it in a subclass to
		/// react.
		/// </summary>
		public virtual void StartTheRaceExecuted(StartTheRaceCommand command) {
		}
		
		public virtual void FinishTheRaceExecuted(FinishTheRaceCommand command) {
		}
		
		public virtual void ReloadGameExecuted(ReloadGameCommand command) {
		}
		
		public virtual void StartGameExecuted(StartGameCommand command) {
		}
		
		/// <summary>
		/// The parameterless overloads build a fresh command on each call, so no command object is
		/// shared between sends.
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
		/// The overloads that take a command reuse the caller's instance and overwrite its Sender.
		/// A command sent through two views therefore ends up with the last view's model as Sender.
		/// </summary>
		public virtual void ExecuteFinishTheRace(FinishTheRaceCommand command) {
			command.Sender = this.TMRCore;
			this.TMRCore.FinishTheRace.OnNext(command);
		}
		
		/// <summary>
		/// ActivateSkill has only this overload, so the caller must build the command.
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
		/// Sender is set here, but Argument is left as the caller set it; the SkillType overload
		/// below fills both.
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
		/// Builds the command from a bare skill value; for example, ExecuteTrySkill(s) sends a
		/// TrySkillCommand with Argument s and Sender TMRCore.
		/// </summary>
		public virtual void ExecuteTrySkill(SkillType arg) {
			TrySkillCommand command = new TrySkillCommand();
			command.Sender = this.TMRCore;
			command.Argument = arg;
			this.TMRCore.TrySkill.OnNext(command);
		}
	}
}

/*
 * Base controller for TMRCoreViewModel, derived from GameCoreController. InitializeTMRCore wires
 * six commands on each model (FinishTheRace, ActivateSkill, StartTheRace, OpenPreRace, QuitRace,
 * TrySkill) to handler methods and adds the model to the injected "TMRCore" manager;
 * DisposingViewModel removes it. Each handler casts the command's sender back to TMRCoreViewModel
 * and calls an empty virtual method for subclasses to fill. ActivateSkill also receives the whole
 * command, and TrySkill its SkillType argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using uFrame.And.uScreens;
using uFrame.And.uScreens.Bindings;
using uFrame.And.uScreens.MVVM;
using uFrame.And.uScreens.MVVM.Attributes;
using uFrame.And.uScreens.MVVM.Services;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Attributes;
using uFrame.Build;
using uFrame.IOC;
using uFrame.MVVM.Services;
using uFrame.MVVM.Signals;
using uFrame.MVVM.Bindings;


namespace Draterex {
    
    
    public class TMRCoreControllerBase : GameCoreController {
        
        private IViewModelManager _TMRCoreViewModelManager;
        
        /// <summary>
        /// The same key names the TMRCore view model injected into the race controllers; here the
        /// requested type is the manager.
        /// </summary>
        [Inject("TMRCore")]
        public IViewModelManager TMRCoreViewModelManager {
            get {
                return _TMRCoreViewModelManager;
            }
            set {
                _TMRCoreViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Lazily filters the manager's entries to TMRCoreViewModel on each enumeration.
        /// </summary>
        public IEnumerable<TMRCoreViewModel> TMRCoreViewModels {
            get {
                return TMRCoreViewModelManager.OfType<TMRCoreViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws on a model that isn't a TMRCoreViewModel.
            this.InitializeTMRCore(((TMRCoreViewModel)(viewModel)));
        }
        
        public virtual TMRCoreViewModel CreateTMRCore() {
            // Each call gets a fresh GUID identifier.
            return ((TMRCoreViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TMRCoreViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// All six handlers are attached before the model is listed in the manager.
        /// </summary>
        public virtual void InitializeTMRCore(TMRCoreViewModel viewModel) {
            viewModel.FinishTheRace.Action = this.FinishTheRaceHandler;
            viewModel.ActivateSkill.Action = this.ActivateSkillHandler;
            viewModel.StartTheRace.Action = this.StartTheRaceHandler;
            viewModel.OpenPreRace.Action = this.OpenPreRaceHandler;
            viewModel.QuitRace.Action = this.QuitRaceHandler;
            viewModel.TrySkill.Action = this.TrySkillHandler;
            this.TMRCoreViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Runs after base disposal so the manager stops listing disposed models.
            this.TMRCoreViewModelManager.Remove(viewModel);
        }
        
        public virtual void FinishTheRace(TMRCoreViewModel viewModel) {
        }
        
        public virtual void StartTheRace(TMRCoreViewModel viewModel) {
        }
        
        public virtual void OpenPreRace(TMRCoreViewModel viewModel) {
        }
        
        public virtual void QuitRace(TMRCoreViewModel viewModel) {
        }
        
        public virtual void FinishTheRaceHandler(FinishTheRaceCommand command) {
            // Senders of another type arrive as null because of the as cast.
            this.FinishTheRace((command.Sender as TMRCoreViewModel));
        }
        
        /// <summary>
        /// Unlike the other handlers, passes the command itself so that ActivateSkill can read its
        /// Skill property.
        /// </summary>
        public virtual void ActivateSkillHandler(ActivateSkillCommand command) {
            this.ActivateSkill((command.Sender as TMRCoreViewModel), command);
        }
        
        public virtual void StartTheRaceHandler(StartTheRaceCommand command) {
            this.StartTheRace((command.Sender as TMRCoreViewModel));
        }
        
        public virtual void OpenPreRaceHandler(OpenPreRaceCommand command) {
            this.OpenPreRace((command.Sender as TMRCoreViewModel));
        }
        
        public virtual void QuitRaceHandler(QuitRaceCommand command) {
            this.QuitRace((command.Sender as TMRCoreViewModel));
        }
        
        public virtual void TrySkillHandler(TrySkillCommand command) {
            // Passes only the command's SkillType Argument; a sender of another type arrives as
            // null.
            this.TrySkill((command.Sender as TMRCoreViewModel), command.Argument);
        }
        
        public virtual void ActivateSkill(TMRCoreViewModel viewModel, ActivateSkillCommand arg) {
        }
        
        public virtual void TrySkill(TMRCoreViewModel viewModel, SkillType arg) {
        }
    }
}

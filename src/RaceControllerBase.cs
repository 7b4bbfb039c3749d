/*
 * Base controller for RaceViewModel instances. Initialize casts each model and calls
 * InitializeRace. InitializeRace wires the SelectRace command to SelectRaceHandler and adds the
 * model to the injected "Race" view model manager, and DisposingViewModel removes it again.
 * SelectRaceHandler hands the command's sender to the empty virtual SelectRace, which a subclass
 * overrides to act.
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
    
    
    public class RaceControllerBase : Controller {
        
        private IViewModelManager _RaceViewModelManager;
        
        private TMRCoreViewModel _TMRCore;
        
        /// <summary>
        /// Filled by the container with the manager registered under "Race"; every model passed
        /// through InitializeRace is added to it.
        /// </summary>
        [Inject("Race")]
        public IViewModelManager RaceViewModelManager {
            get {
                return _RaceViewModelManager;
            }
            set {
                _RaceViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Injected shared TMRCore view model; nothing in this base class reads it.
        /// </summary>
        [Inject("TMRCore")]
        public TMRCoreViewModel TMRCore {
            get {
                return _TMRCore;
            }
            set {
                _TMRCore = value;
            }
        }
        
        /// <summary>
        /// Filters the manager's entries to RaceViewModel, skipping other types; the query runs
        /// lazily on each enumeration.
        /// </summary>
        public IEnumerable<RaceViewModel> RaceViewModels {
            get {
                return RaceViewModelManager.OfType<RaceViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws if the controller is handed a model that isn't a RaceViewModel.
            this.InitializeRace(((RaceViewModel)(viewModel)));
        }
        
        public virtual RaceViewModel CreateRace() {
            // A new GUID string serves as the identifier, so each call yields a separately
            // identified race.
            return ((RaceViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // Passes the controller's event aggregator into the new model.
            return new RaceViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeRace(RaceViewModel viewModel) {
            // Routes SelectRace executions on this model to the handler below, before the model is
            // listed in the manager.
            viewModel.SelectRace.Action = this.SelectRaceHandler;
            this.RaceViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Keeps the manager from holding disposed models.
            this.RaceViewModelManager.Remove(viewModel);
        }
        
        public virtual void SelectRace(RaceViewModel viewModel) {
        }
        
        public virtual void SelectRaceHandler(SelectRaceCommand command) {
            // Sender is cast with as, so a command sent by another type reaches SelectRace as
            // null.
            this.SelectRace((command.Sender as RaceViewModel));
        }
    }
}

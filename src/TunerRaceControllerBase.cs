/*
 * Extends the race controller for tuner races by also registering each one in a second manager.
 * Initialize lets the base do the race wiring first, then casts the model and adds it to the tuner
 * race manager. DisposingViewModel likewise runs the base disposal before removing the model. A
 * tuner race therefore sits in this manager for as long as it lives, so the manager must be
 * injected before any model goes through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.IOC;
using uFrame.MVVM.Services;
using uFrame.MVVM.Bindings;

namespace Draterex {
    
    
    /// <summary>
    /// Controller for tuner race view models. A tuner race is a race, so the base wires SelectRace
    /// and adds the model to "Race"; this class also tracks it in the manager injected under
    /// "TunerRace".
    /// </summary>
    public class TunerRaceControllerBase : RaceController {
        
        private IViewModelManager _TunerRaceViewModelManager;
        
        [Inject("TunerRace")]
        public IViewModelManager TunerRaceViewModelManager {
            get {
                return _TunerRaceViewModelManager;
            }
            set {
                _TunerRaceViewModelManager = value;
            }
        }
        
        public IEnumerable<TunerRaceViewModel> TunerRaceViewModels {
            get {
                // This is lazy, so every enumeration rereads the manager; entries that are not
                // tuner races are skipped.
                return TunerRaceViewModelManager.OfType<TunerRaceViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            // Base first, so the race wiring is in place before the tuner-specific step runs; the
            // cast that follows throws for any other model type.
            base.Initialize(viewModel);
            this.InitializeTunerRace(((TunerRaceViewModel)(viewModel)));
        }
        
        public virtual TunerRaceViewModel CreateTunerRace() {
            return ((TunerRaceViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // Builds the model with this controller's EventAggregator, as the TunerRaceViewModel
            // type that the casts in Initialize expect.
            return new TunerRaceViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTunerRace(TunerRaceViewModel viewModel) {
            this.TunerRaceViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removed only after the base disposal has finished.
            this.TunerRaceViewModelManager.Remove(viewModel);
        }
    }
}

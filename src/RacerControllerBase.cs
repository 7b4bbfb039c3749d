/*
 * Creates racer view models and keeps the injected "Racer" manager in step with them: CreateRacer
 * builds a model through Create, CreateEmpty supplies the instance, Initialize adds it to the
 * manager, and DisposingViewModel takes it out again.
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
    /// Controller for racer view models. Racers have no commands, so it only tracks the models in
    /// the manager injected under "Racer".
    /// </summary>
    public class RacerControllerBase : Controller {
        
        private IViewModelManager _RacerViewModelManager;
        
        [Inject("Racer")]
        public IViewModelManager RacerViewModelManager {
            get {
                return _RacerViewModelManager;
            }
            set {
                _RacerViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Filters the manager's contents to racer models on each enumeration, so it needs the
        /// manager to have been injected first.
        /// </summary>
        public IEnumerable<RacerViewModel> RacerViewModels {
            get {
                return RacerViewModelManager.OfType<RacerViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws if this controller is handed a view model of another type.
            this.InitializeRacer(((RacerViewModel)(viewModel)));
        }
        
        public virtual RacerViewModel CreateRacer() {
            // Each call passes a fresh GUID string as the identifier, so no two racers made here
            // share one.
            return ((RacerViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new RacerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeRacer(RacerViewModel viewModel) {
            this.RacerViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.RacerViewModelManager.Remove(viewModel);
        }
    }
}

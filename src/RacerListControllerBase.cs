/*
 * Wires racer list view models to this controller and tracks them in the "RacerList" manager.
 * Initialize hooks each model's four command signals to the matching Handler methods and then
 * registers the model. Each handler unwraps the command's Sender and calls the like-named virtual
 * method. Those methods do nothing here, so subclasses put the start, cleanup, reset and stop
 * logic in their overrides. DisposingViewModel removes the model again.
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
    /// Controller for racer list view models. It routes RacerListStart, RacerListCleanup,
    /// RacerListReset and RacerListStop and tracks the models in the manager injected under
    /// "RacerList".
    /// </summary>
    public class RacerListControllerBase : Controller {
        
        private IViewModelManager _RacerListViewModelManager;
        
        [Inject("RacerList")]
        public IViewModelManager RacerListViewModelManager {
            get {
                return _RacerListViewModelManager;
            }
            set {
                _RacerListViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Re-filters the manager on every enumeration, so it reflects models added or removed
        /// since the last call.
        /// </summary>
        public IEnumerable<RacerListViewModel> RacerListViewModels {
            get {
                return RacerListViewModelManager.OfType<RacerListViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Throws InvalidCastException when given anything other than a RacerListViewModel.
            this.InitializeRacerList(((RacerListViewModel)(viewModel)));
        }
        
        public virtual RacerListViewModel CreateRacerList() {
            // A new GUID string is used as the identifier on every call.
            return ((RacerListViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new RacerListViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeRacerList(RacerListViewModel viewModel) {
            // Assigning Action replaces any handler set earlier, so a subclass that wants its own
            // handler must set it after calling this base method.
            viewModel.RacerListStart.Action = this.RacerListStartHandler;
            viewModel.RacerListCleanup.Action = this.RacerListCleanupHandler;
            viewModel.RacerListReset.Action = this.RacerListResetHandler;
            viewModel.RacerListStop.Action = this.RacerListStopHandler;
            // Registration comes after wiring, so any model found in the manager already has all
            // four actions set.
            this.RacerListViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.RacerListViewModelManager.Remove(viewModel);
        }
        
        public virtual void RacerListStart(RacerListViewModel viewModel) {
        }
        
        public virtual void RacerListCleanup(RacerListViewModel viewModel) {
        }
        
        public virtual void RacerListReset(RacerListViewModel viewModel) {
        }
        
        public virtual void RacerListStop(RacerListViewModel viewModel) {
        }
        
        public virtual void RacerListStartHandler(RacerListStartCommand command) {
            // The as cast gives null when the Sender is not a RacerListViewModel, and
            // RacerListStart then receives null.
            this.RacerListStart(command.Sender as RacerListViewModel);
        }
        
        public virtual void RacerListCleanupHandler(RacerListCleanupCommand command) {
            this.RacerListCleanup(command.Sender as RacerListViewModel);
        }
        
        public virtual void RacerListResetHandler(RacerListResetCommand command) {
            this.RacerListReset(command.Sender as RacerListViewModel);
        }
        
        public virtual void RacerListStopHandler(RacerListStopCommand command) {
            this.RacerListStop(command.Sender as RacerListViewModel);
        }
    }
}

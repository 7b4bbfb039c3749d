/*
 * Base controller for RaceManagerViewModel instances. Initialize casts each model and calls
 * InitializeRaceManager. InitializeRaceManager wires the GetAvailableRaces command to its handler
 * and adds the model to the injected "RaceManager" manager, and DisposingViewModel removes it. The
 * handler passes the command's sender to the empty virtual GetAvailableRaces, which a subclass
 * overrides.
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
    
    
    public class RaceManagerControllerBase : Controller {
        
        private IViewModelManager _RaceManagerViewModelManager;
        
        private TMRCoreViewModel _TMRCore;
        
        /// <summary>
        /// Resolved by the container under "RaceManager"; each model passed through
        /// InitializeRaceManager is added here.
        /// </summary>
        [Inject("RaceManager")]
        public IViewModelManager RaceManagerViewModelManager {
            get {
                return _RaceManagerViewModelManager;
            }
            set {
                _RaceManagerViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Injected shared TMRCore view model; this base class doesn't read it.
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
        /// Lazily filters the manager's entries to RaceManagerViewModel on each enumeration.
        /// </summary>
        public IEnumerable<RaceManagerViewModel> RaceManagerViewModels {
            get {
                return RaceManagerViewModelManager.OfType<RaceManagerViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Throws if the model isn't a RaceManagerViewModel.
            this.InitializeRaceManager(((RaceManagerViewModel)(viewModel)));
        }
        
        public virtual RaceManagerViewModel CreateRaceManager() {
            // Each call gets a fresh GUID identifier, so repeated calls never share an id.
            return ((RaceManagerViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The new model receives this controller's event aggregator.
            return new RaceManagerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeRaceManager(RaceManagerViewModel viewModel) {
            // The handler is attached before the model is listed in the manager.
            viewModel.GetAvailableRaces.Action = this.GetAvailableRacesHandler;
            this.RaceManagerViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Runs after base disposal, so the manager drops models that are being disposed.
            this.RaceManagerViewModelManager.Remove(viewModel);
        }
        
        public virtual void GetAvailableRaces(RaceManagerViewModel viewModel) {
        }
        
        public virtual void GetAvailableRacesHandler(GetAvailableRacesCommand command) {
            // Sender is cast with as, so a non-RaceManagerViewModel sender arrives as null.
            this.GetAvailableRaces((command.Sender as RaceManagerViewModel));
        }
    }
}

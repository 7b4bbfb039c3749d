/*
 * Keeps a registry of tuner data manager view models. Initialize casts each incoming model and
 * hands it to InitializeTunerDataManager, which adds it to the injected manager.
 * DisposingViewModel lets the base controller run its own disposal and then removes the model
 * again. The manager is the only shared state, so it must be injected before any model is
 * initialized, enumerated or disposed.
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
    /// Controller for tuner data manager view models; it tracks them in the manager injected under "TunerDataManager".
    /// </summary>
    public class TunerDataManagerControllerBase : Controller {
        
        private IViewModelManager _TunerDataManagerViewModelManager;
        
        [Inject("TunerDataManager")]
        public IViewModelManager TunerDataManagerViewModelManager {
            get {
                return _TunerDataManagerViewModelManager;
            }
            set {
                _TunerDataManagerViewModelManager = value;
            }
        }
        
        /// <summary>
        /// OfType filters the manager lazily, so each enumeration reflects its current contents and
        /// skips entries of other types.
        /// </summary>
        public IEnumerable<TunerDataManagerViewModel> TunerDataManagerViewModels {
            get {
                return TunerDataManagerViewModelManager.OfType<TunerDataManagerViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException if a model of another type arrives, so only
            // tuner data manager models may be routed here.
            this.InitializeTunerDataManager(((TunerDataManagerViewModel)(viewModel)));
        }
        
        public virtual TunerDataManagerViewModel CreateTunerDataManager() {
            // A new GUID string is the identifier, so each call gets a distinct one.
            return ((TunerDataManagerViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TunerDataManagerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTunerDataManager(TunerDataManagerViewModel viewModel) {
            this.TunerDataManagerViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The removal runs after the base step, so the model stays listed in the manager while
            // the base disposal runs.
            this.TunerDataManagerViewModelManager.Remove(viewModel);
        }
    }
}

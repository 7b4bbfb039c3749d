/*
 * Creates garage display view models and keeps the injected manager in step with their lifetime.
 * Initialize casts each view model and adds it; DisposingViewModel removes it, and
 * GarageDisplayViewModels reads the current set back through the manager. Injection must have
 * happened before any of these, because each one uses the manager.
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
    /// Controller for garage display view models; it tracks them in the manager injected under "GarageDisplay".
    /// </summary>
    public class GarageDisplayControllerBase : Controller {
        
        private IViewModelManager _GarageDisplayViewModelManager;
        
        [Inject("GarageDisplay")]
        public IViewModelManager GarageDisplayViewModelManager {
            get {
                return _GarageDisplayViewModelManager;
            }
            set {
                _GarageDisplayViewModelManager = value;
            }
        }
        
        public IEnumerable<GarageDisplayViewModel> GarageDisplayViewModels {
            get {
                // OfType filters and casts, leaving out manager entries of other types.
                return GarageDisplayViewModelManager.OfType<GarageDisplayViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // A view model of another type makes the cast throw.
            this.InitializeGarageDisplay(((GarageDisplayViewModel)(viewModel)));
        }
        
        public virtual GarageDisplayViewModel CreateGarageDisplay() {
            // Create is given a new GUID string as identifier, so every call yields a view model
            // with its own identifier.
            return ((GarageDisplayViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The new view model shares the controller's event aggregator.
            return new GarageDisplayViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeGarageDisplay(GarageDisplayViewModel viewModel) {
            this.GarageDisplayViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removal follows the base disposal and mirrors the Add in InitializeGarageDisplay.
            this.GarageDisplayViewModelManager.Remove(viewModel);
        }
    }
}

/*
 * Creates inventory resource view models and keeps the manager injected under "InventoryResource"
 * in step with their lifetime. Initialize casts each view model and adds it; DisposingViewModel
 * removes it, and InventoryResourceViewModels reads the current set back. The injection must be in
 * place first, since every step uses the manager.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using uFrame.Kernel;
using uFrame.IOC;
using System;
using uFrame.MVVM;

namespace Draterex {
    /// <summary>
    /// Supports the InventoryResource existence
    /// </summary>
    public class InventoryResourceControllerBase : Controller {
        private IViewModelManager _InventoryResourceViewModelManager;

        [uFrame.IOC.Inject("InventoryResource")]
        public IViewModelManager InventoryResourceViewModelManager {
            get {
                return _InventoryResourceViewModelManager;
            }
            set {
                _InventoryResourceViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Enumerable of all InventoryResourceViewModels in the InventoryResourceViewModelManager.
        /// </summary>
        public IEnumerable<InventoryResourceViewModel> InventoryResourceViewModels {
            get {
                // OfType filters and casts, so manager entries of other types are skipped.
                return InventoryResourceViewModelManager.OfType<InventoryResourceViewModel>();
            }
        }
        public override void Setup() {
            base.Setup();
        }
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Base initialization runs first. A view model of another type makes the cast throw.
            this.InitializeInventoryResource((InventoryResourceViewModel)viewModel);
        }
        public virtual InventoryResourceViewModel CreateInventoryResource() {
            // Each created resource gets a new GUID string as its identifier, so two calls never
            // share one.
            return ((InventoryResourceViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        public override ViewModel CreateEmpty() {
            // The new view model shares the controller's event aggregator.
            return new InventoryResourceViewModel(EventAggregator);
        }
        public virtual void InitializeInventoryResource(InventoryResourceViewModel viewModel) {
            InventoryResourceViewModelManager.Add(viewModel);
        }
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // This removal mirrors the Add in InitializeInventoryResource, so disposed resources
            // drop out of the enumeration.
            InventoryResourceViewModelManager.Remove(viewModel);
        }
    }
}

/*
 * Controllers for progressive actors and stats that track their view models in an injected
 * manager: Initialize adds each one, disposal removes it, and the enumerable properties read back
 * the manager's contents filtered by type. CreateEmpty builds a bare view model with the event
 * aggregator, and the Create methods give each new one a fresh GUID identifier. The two concrete
 * controllers only forward to these bases and serve as places for custom setup.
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
    /// Supports the ProgressiveActor existence
    /// </summary>
    public class ProgressiveActorControllerBase : Controller {
        private IViewModelManager _ProgressiveActorViewModelManager;

        /// <summary>
        /// Filled by the container with the manager registered under the name "ProgressiveActor";
        /// it stays null until then, so the members below need injection first.
        /// </summary>
        [uFrame.IOC.Inject("ProgressiveActor")]
        public IViewModelManager ProgressiveActorViewModelManager {
            get {
                return _ProgressiveActorViewModelManager;
            }
            set {
                _ProgressiveActorViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Enumerable of all ProgressiveActorViewModels in the ProgressiveActorViewModelManager.
        /// </summary>
        public IEnumerable<ProgressiveActorViewModel> ProgressiveActorViewModels {
            get {
                // OfType skips any entry that is not a ProgressiveActorViewModel and is evaluated
                // lazily on each enumeration.
                return ProgressiveActorViewModelManager.OfType<ProgressiveActorViewModel>();
            }
        }
        public override void Setup() {
            base.Setup();
        }
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException if another view model type is passed.
            this.InitializeProgressiveActor((ProgressiveActorViewModel)viewModel);
        }
        public virtual ProgressiveActorViewModel CreateProgressiveActor() {
            // Makes a new GUID string on each call, so two created actors never share an
            // identifier.
            return ((ProgressiveActorViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        public override ViewModel CreateEmpty() {
            return new ProgressiveActorViewModel(EventAggregator);
        }
        public virtual void InitializeProgressiveActor(ProgressiveActorViewModel viewModel) {
            ProgressiveActorViewModelManager.Add(viewModel);
        }
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The removal runs after the base disposal call.
            ProgressiveActorViewModelManager.Remove(viewModel);
        }
    }
    

    /// <summary>
    /// Supports the ProgressiveStat existence
    /// </summary>
    public class ProgressiveStatControllerBase : Controller {
        private IViewModelManager _ProgressiveStatViewModelManager;

        /// <summary>
        /// Uses the same named injection as the actor controller, under the name "ProgressiveStat".
        /// </summary>
        [uFrame.IOC.Inject("ProgressiveStat")]
        public IViewModelManager ProgressiveStatViewModelManager {
            get {
                return _ProgressiveStatViewModelManager;
            }
            set {
                _ProgressiveStatViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Enumerable of all ProgressiveStatViewModels in the ProgressiveStatViewModelManager.
        /// </summary>
        public IEnumerable<ProgressiveStatViewModel> ProgressiveStatViewModels {
            get {
                return ProgressiveStatViewModelManager.OfType<ProgressiveStatViewModel>();
            }
        }
        public override void Setup() {
            base.Setup();
        }
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            this.InitializeProgressiveStat((ProgressiveStatViewModel)viewModel);
        }
        public virtual ProgressiveStatViewModel CreateProgressiveStat() {
            return ((ProgressiveStatViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        public override ViewModel CreateEmpty() {
            return new ProgressiveStatViewModel(EventAggregator);
        }
        public virtual void InitializeProgressiveStat(ProgressiveStatViewModel viewModel) {
            ProgressiveStatViewModelManager.Add(viewModel);
        }
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            ProgressiveStatViewModelManager.Remove(viewModel);
        }
    }
    

    /// <summary>
    /// Editable ProgressiveActor class, handles initialization of ProgressiveActorViewModels.
    /// </summary>
    public class ProgressiveActorController : ProgressiveActorControllerBase {
        
        /// <summary>
        /// Calls only the base, so the view model is added to the manager; custom setup belongs
        /// after that call.
        /// </summary>
        public override void InitializeProgressiveActor(ProgressiveActorViewModel viewModel) {
            base.InitializeProgressiveActor(viewModel);
        }
    }
    
    /// <summary>
    /// Editable ProgressiveStat class, handles initialization of ProgressiveStatViewModels.
    /// </summary>
    public class ProgressiveStatController : ProgressiveStatControllerBase {
        
        public override void InitializeProgressiveStat(ProgressiveStatViewModel viewModel) {
            base.InitializeProgressiveStat(viewModel);
        }
    }
}

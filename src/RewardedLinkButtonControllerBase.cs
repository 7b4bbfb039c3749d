/*
 * Builds rewarded link button view models and mirrors their lifetime in the "RewardedLinkButton"
 * manager. CreateRewardedLinkButton goes through Create with a fresh GUID identifier, and
 * CreateEmpty supplies the instance tied to this controller's event aggregator. Initialize
 * registers the model and DisposingViewModel removes it. No commands are wired.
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
    /// Controller for rewarded link button view models; it tracks them in the manager injected under "RewardedLinkButton".
    /// </summary>
    public class RewardedLinkButtonControllerBase : Controller {
        
        private IViewModelManager _RewardedLinkButtonViewModelManager;
        
        [Inject("RewardedLinkButton")]
        public IViewModelManager RewardedLinkButtonViewModelManager {
            get {
                return _RewardedLinkButtonViewModelManager;
            }
            set {
                _RewardedLinkButtonViewModelManager = value;
            }
        }
        
        public IEnumerable<RewardedLinkButtonViewModel> RewardedLinkButtonViewModels {
            // Enumerates lazily over the injected manager, keeping only rewarded link button
            // models, so it fails if the manager was never injected.
            get {
                return RewardedLinkButtonViewModelManager.OfType<RewardedLinkButtonViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // A model of any other type makes this cast throw before it is registered.
            this.InitializeRewardedLinkButton(((RewardedLinkButtonViewModel)(viewModel)));
        }
        
        public virtual RewardedLinkButtonViewModel CreateRewardedLinkButton() {
            return ((RewardedLinkButtonViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new RewardedLinkButtonViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeRewardedLinkButton(RewardedLinkButtonViewModel viewModel) {
            // An override that skips this base call leaves the model out of the manager and so out
            // of RewardedLinkButtonViewModels.
            this.RewardedLinkButtonViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.RewardedLinkButtonViewModelManager.Remove(viewModel);
        }
    }
}

/*
 * Base controller for RaceRewardViewModel instances. Initialize casts each model and calls
 * InitializeRaceReward. InitializeRaceReward wires the AnimateReward command to its handler and
 * adds the model to the injected "RaceReward" manager, and DisposingViewModel removes it. The
 * handler passes the command's sender to the empty virtual AnimateReward for a subclass to fill.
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
    
    
    public class RaceRewardControllerBase : Controller {
        
        private IViewModelManager _RaceRewardViewModelManager;
        
        private TMRCoreViewModel _TMRCore;
        
        /// <summary>
        /// Resolved under "RaceReward"; it gains each model passed through InitializeRaceReward.
        /// </summary>
        [Inject("RaceReward")]
        public IViewModelManager RaceRewardViewModelManager {
            get {
                return _RaceRewardViewModelManager;
            }
            set {
                _RaceRewardViewModelManager = value;
            }
        }
        
        /// <summary>
        /// Injected shared TMRCore view model; unread in this base class.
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
        /// Lazily filters the manager's entries to RaceRewardViewModel whenever it is enumerated.
        /// </summary>
        public IEnumerable<RaceRewardViewModel> RaceRewardViewModels {
            get {
                return RaceRewardViewModelManager.OfType<RaceRewardViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws for a model of any other type.
            this.InitializeRaceReward(((RaceRewardViewModel)(viewModel)));
        }
        
        public virtual RaceRewardViewModel CreateRaceReward() {
            // A fresh GUID string is the identifier, so each reward model is distinct.
            return ((RaceRewardViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // The new model receives this controller's event aggregator.
            return new RaceRewardViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeRaceReward(RaceRewardViewModel viewModel) {
            // Wires the command before the model is listed in the manager.
            viewModel.AnimateReward.Action = this.AnimateRewardHandler;
            this.RaceRewardViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removes the model after base disposal so the manager holds only live models.
            this.RaceRewardViewModelManager.Remove(viewModel);
        }
        
        public virtual void AnimateReward(RaceRewardViewModel viewModel) {
        }
        
        public virtual void AnimateRewardHandler(AnimateRewardCommand command) {
            // A sender that isn't a RaceRewardViewModel reaches AnimateReward as null.
            this.AnimateReward((command.Sender as RaceRewardViewModel));
        }
    }
}

/*
 * Initialize casts each model and passes it to InitializeTrackRecord, which only adds it to the
 * injected manager. DisposingViewModel takes it out, so the manager holds the live track records.
 * No commands are wired here, unlike in the sub-menu and tuner data controllers.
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
    /// Controller for track record view models; it tracks them in the manager injected under "TrackRecord".
    /// </summary>
    public class TrackRecordControllerBase : Controller {
        
        private IViewModelManager _TrackRecordViewModelManager;
        
        [Inject("TrackRecord")]
        public IViewModelManager TrackRecordViewModelManager {
            get {
                return _TrackRecordViewModelManager;
            }
            set {
                _TrackRecordViewModelManager = value;
            }
        }
        
        public IEnumerable<TrackRecordViewModel> TrackRecordViewModels {
            get {
                // OfType filters lazily on each enumeration, so the result reflects the manager at
                // the moment it is iterated.
                return TrackRecordViewModelManager.OfType<TrackRecordViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // A model of any other type makes this cast throw InvalidCastException.
            this.InitializeTrackRecord(((TrackRecordViewModel)(viewModel)));
        }
        
        public virtual TrackRecordViewModel CreateTrackRecord() {
            // A new GUID string per call serves as the view model identifier.
            return ((TrackRecordViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TrackRecordViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTrackRecord(TrackRecordViewModel viewModel) {
            // InitializeTrackRecord is virtual, so an override that skips the base call leaves the
            // model out of the manager.
            this.TrackRecordViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.TrackRecordViewModelManager.Remove(viewModel);
        }
    }
}

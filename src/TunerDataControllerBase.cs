/*
 * Routes the ShowMoreInfo command of tuner data view models. InitializeTunerData points the
 * model's ShowMoreInfo signal at ShowMoreInfoHandler and adds the model to the manager, and
 * DisposingViewModel removes it. The handler passes the command's Sender on to ShowMoreInfo, which
 * is empty here for a subclass to override.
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
    /// Controller for tuner data view models. It routes ShowMoreInfo and tracks the models in the
    /// manager injected under "TunerData".
    /// </summary>
    public class TunerDataControllerBase : Controller {
        
        private IViewModelManager _TunerDataViewModelManager;
        
        [Inject("TunerData")]
        public IViewModelManager TunerDataViewModelManager {
            get {
                return _TunerDataViewModelManager;
            }
            set {
                _TunerDataViewModelManager = value;
            }
        }
        
        public IEnumerable<TunerDataViewModel> TunerDataViewModels {
            get {
                return TunerDataViewModelManager.OfType<TunerDataViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // This is a direct cast, so calling Initialize with any other view model type throws
            // InvalidCastException.
            this.InitializeTunerData(((TunerDataViewModel)(viewModel)));
        }
        
        public virtual TunerDataViewModel CreateTunerData() {
            // The identifier is a new GUID string on every call.
            return ((TunerDataViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TunerDataViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTunerData(TunerDataViewModel viewModel) {
            // Setting Action replaces any earlier handler, and it is assigned before the model
            // joins the manager.
            viewModel.ShowMoreInfo.Action = this.ShowMoreInfoHandler;
            this.TunerDataViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            this.TunerDataViewModelManager.Remove(viewModel);
        }
        
        public virtual void ShowMoreInfo(TunerDataViewModel viewModel) {
        }
        
        public virtual void ShowMoreInfoHandler(ShowMoreInfoCommand command) {
            // The as-cast yields null if Sender is unset or of another type, so an override of
            // ShowMoreInfo may receive null.
            this.ShowMoreInfo((command.Sender as TunerDataViewModel));
        }
    }
}

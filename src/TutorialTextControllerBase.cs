/*
 * Manages TutorialText view models on top of the part controller. CreateEmpty and
 * CreateTutorialText build them, and Initialize runs the base part setup and then adds each one to
 * the manager injected under "TutorialText". DisposingViewModel removes each one again, so
 * TutorialTextViewModels lists only registered ones of that type.
 */
namespace Draterex
{
    using uFrame.MVVM;
    using uFrame.IOC;
    using uFrame.Kernel;
    using UniRx;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Text parts: no command of their own beyond those of a part.
    /// </summary>
    public class TutorialTextControllerBase : TutorialPartController {
        
        private IViewModelManager _TutorialTextViewModelManager;
        
        [Inject("TutorialText")]
        public IViewModelManager TutorialTextViewModelManager {
            get {
                return this._TutorialTextViewModelManager;
            }
            set {
                this._TutorialTextViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialTextViewModel> TutorialTextViewModels {
            get {
                return this.TutorialTextViewModelManager.OfType<TutorialTextViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException if this controller is given any other kind of
            // view model, after base.Initialize has already run.
            this.InitializeTutorialText(((TutorialTextViewModel)(viewModel)));
        }
        
        public virtual TutorialTextViewModel CreateTutorialText() {
            // A new GUID string becomes the identifier, so each call gives a distinct view model.
            return ((TutorialTextViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TutorialTextViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialText(TutorialTextViewModel viewModel) {
            TutorialTextViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            TutorialTextViewModelManager.Remove(viewModel);
        }
    }
}

/*
 * Registers menu-request parts in the injected "TutorialMenuRequest" manager, on top of the part
 * controller's own registration. It also makes menu requests the type this controller builds when
 * empty. Initialize lets the part controller wire ActivatePart and FinishPart before adding the
 * view model here. DisposingViewModel removes it from the base managers first, then from this one.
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
    /// Menu-request parts: no command of their own beyond those of a part.
    /// </summary>
    public class TutorialMenuRequestControllerBase : TutorialPartController {
        
        private IViewModelManager _TutorialMenuRequestViewModelManager;
        
        [Inject("TutorialMenuRequest")]
        public IViewModelManager TutorialMenuRequestViewModelManager {
            get {
                return this._TutorialMenuRequestViewModelManager;
            }
            set {
                this._TutorialMenuRequestViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialMenuRequestViewModel> TutorialMenuRequestViewModels {
            get {
                // Re-filtered on every read; entries of other types in the manager are skipped.
                return this.TutorialMenuRequestViewModelManager.OfType<TutorialMenuRequestViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws for any other view model type, after base.Initialize has already run
            // on it.
            this.InitializeTutorialMenuRequest(((TutorialMenuRequestViewModel)(viewModel)));
        }
        
        public virtual TutorialMenuRequestViewModel CreateTutorialMenuRequest() {
            return ((TutorialMenuRequestViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // Empty view models made by this controller are menu requests, not plain parts.
            return new TutorialMenuRequestViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialMenuRequest(TutorialMenuRequestViewModel viewModel) {
            TutorialMenuRequestViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            TutorialMenuRequestViewModelManager.Remove(viewModel);
        }
    }
}

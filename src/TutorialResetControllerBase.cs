/*
 * Casts each view model it initializes to a reset view model, routes its ResetTutorials signal to
 * ResetTutorialsHandler and registers it in the manager. Disposal runs the base controller's
 * cleanup before removing the view model from the manager. The handler passes the sender to
 * ResetTutorials, which is empty here and left for a subclass to override.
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
    /// Wires ResetTutorials to a virtual method and keeps the view model in the "TutorialReset"
    /// manager.
    /// </summary>
    public class TutorialResetControllerBase : Controller {
        
        private IViewModelManager _TutorialResetViewModelManager;
        
        [Inject("TutorialReset")]
        public IViewModelManager TutorialResetViewModelManager {
            get {
                return this._TutorialResetViewModelManager;
            }
            set {
                this._TutorialResetViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialResetViewModel> TutorialResetViewModels {
            get {
                // A lazy filter over the manager, re-run on every enumeration.
                return this.TutorialResetViewModelManager.OfType<TutorialResetViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Throws for a view model of any other type.
            this.InitializeTutorialReset(((TutorialResetViewModel)(viewModel)));
        }
        
        public virtual TutorialResetViewModel CreateTutorialReset() {
            return ((TutorialResetViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TutorialResetViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialReset(TutorialResetViewModel viewModel) {
            // This assignment is what links the view model's ExecuteResetTutorials to this
            // controller.
            viewModel.ResetTutorials.Action = this.ResetTutorialsHandler;
            TutorialResetViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            TutorialResetViewModelManager.Remove(viewModel);
        }
        
        public virtual void ResetTutorials(TutorialResetViewModel viewModel) {
        }
        
        public virtual void ResetTutorialsHandler(ResetTutorialsCommand command) {
            // The sender arrives as null when it is not a reset view model, so overrides must
            // allow for null.
            this.ResetTutorials(command.Sender as TutorialResetViewModel);
        }
    }
}

/*
 * Initialize casts the view model to a part before wiring anything, so any other type throws. Each
 * handler casts the command's sender back to a part and calls an empty virtual method meant for
 * the part kinds to override. The goal and menu-request controllers call base.Initialize first, so
 * this wiring comes before theirs. Their DisposingViewModel likewise runs this removal before
 * their own.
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
    /// Wires ActivatePart and FinishPart of every tutorial part to virtual methods that the part
    /// kinds override, and keeps the part in the "TutorialPart" manager.
    /// </summary>
    public class TutorialPartControllerBase : Controller {
        
        private IViewModelManager _TutorialPartViewModelManager;
        
        [Inject("TutorialPart")]
        public IViewModelManager TutorialPartViewModelManager {
            get {
                return this._TutorialPartViewModelManager;
            }
            set {
                this._TutorialPartViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialPartViewModel> TutorialPartViewModels {
            get {
                // Evaluated lazily on each read, so it reflects what the manager currently holds.
                return this.TutorialPartViewModelManager.OfType<TutorialPartViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            this.InitializeTutorialPart(((TutorialPartViewModel)(viewModel)));
        }
        
        public virtual TutorialPartViewModel CreateTutorialPart() {
            return ((TutorialPartViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TutorialPartViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialPart(TutorialPartViewModel viewModel) {
            viewModel.ActivatePart.Action = this.ActivatePartHandler;
            viewModel.FinishPart.Action = this.FinishPartHandler;
            // Both signals are assigned before the manager receives the view model, so anything
            // enumerating TutorialPartViewModels finds it already wired.
            TutorialPartViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            TutorialPartViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Empty here; ActivatePartHandler calls it with the sender, which is null when the sender
        /// is not a part.
        /// </summary>
        public virtual void ActivatePart(TutorialPartViewModel viewModel) {
        }
        
        public virtual void FinishPart(TutorialPartViewModel viewModel) {
        }
        
        public virtual void ActivatePartHandler(ActivatePartCommand command) {
            this.ActivatePart(command.Sender as TutorialPartViewModel);
        }
        
        /// <summary>
        /// Follows the same route as ActivatePartHandler, for the FinishPart signal.
        /// </summary>
        public virtual void FinishPartHandler(FinishPartCommand command) {
            this.FinishPart(command.Sender as TutorialPartViewModel);
        }
    }
}

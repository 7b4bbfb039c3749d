/*
 * Routes the four tutorial commands of each tutorial container to controller methods. Initializing
 * a container sets each signal's Action to the matching handler and adds the container to the
 * injected manager. Disposal removes it once the base controller has done its part. Each handler
 * recovers the sending container from the command with an as-cast and calls one of four empty
 * virtual methods, leaving start, finish, skip and cancel behaviour to a subclass.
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
    /// Wires the tutorial commands to virtual methods and keeps every tutorial in the
    /// "TutorialContainer" manager.
    /// </summary>
    public class TutorialContainerControllerBase : Controller {
        
        private IViewModelManager _TutorialContainerViewModelManager;
        
        [Inject("TutorialContainer")]
        public IViewModelManager TutorialContainerViewModelManager {
            get {
                return this._TutorialContainerViewModelManager;
            }
            set {
                this._TutorialContainerViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialContainerViewModel> TutorialContainerViewModels {
            get {
                // This is lazy: each enumeration rereads the manager and skips other types.
                return this.TutorialContainerViewModelManager.OfType<TutorialContainerViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws if a model of another type is routed here.
            this.InitializeTutorialContainer(((TutorialContainerViewModel)(viewModel)));
        }
        
        public virtual TutorialContainerViewModel CreateTutorialContainer() {
            // A fresh GUID string is the identifier, so each tutorial container gets a distinct
            // one.
            return ((TutorialContainerViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TutorialContainerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialContainer(TutorialContainerViewModel viewModel) {
            // All four actions are set before the container joins the manager, so any container
            // found through TutorialContainerViewModels already has its commands wired; an
            // override that skips this method leaves them unwired.
            viewModel.StartTutorial.Action = this.StartTutorialHandler;
            viewModel.FinishTutorial.Action = this.FinishTutorialHandler;
            viewModel.SkipTutorial.Action = this.SkipTutorialHandler;
            viewModel.CancelTutorial.Action = this.CancelTutorialHandler;
            TutorialContainerViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            TutorialContainerViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Called with the container that sent StartTutorial, or null when the command's Sender is
        /// not a TutorialContainerViewModel.
        /// </summary>
        public virtual void StartTutorial(TutorialContainerViewModel viewModel) {
        }
        
        public virtual void FinishTutorial(TutorialContainerViewModel viewModel) {
        }
        
        public virtual void SkipTutorial(TutorialContainerViewModel viewModel) {
        }
        
        public virtual void CancelTutorial(TutorialContainerViewModel viewModel) {
        }
        
        public virtual void StartTutorialHandler(StartTutorialCommand command) {
            // The as-cast never throws: a missing or foreign Sender becomes null and is passed on
            // as such.
            this.StartTutorial(command.Sender as TutorialContainerViewModel);
        }
        
        public virtual void FinishTutorialHandler(FinishTutorialCommand command) {
            this.FinishTutorial(command.Sender as TutorialContainerViewModel);
        }
        
        public virtual void SkipTutorialHandler(SkipTutorialCommand command) {
            this.SkipTutorial(command.Sender as TutorialContainerViewModel);
        }
        
        public virtual void CancelTutorialHandler(CancelTutorialCommand command) {
            this.CancelTutorial(command.Sender as TutorialContainerViewModel);
        }
    }
}

/*
 * Initialize casts the view model to a section, so any other type throws before anything is wired.
 * All five signals are assigned before the section joins the manager. Each handler uses "as" on
 * the command's sender, so a sender of another type reaches the virtual method as null. All five
 * virtual methods are empty here, left for subclasses to fill in. Disposal runs the base
 * controller's cleanup before this manager's removal.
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
    /// Wires the section commands to virtual methods and keeps every section in the
    /// "TutorialSection" manager.
    /// </summary>
    public class TutorialSectionControllerBase : Controller {
        
        private IViewModelManager _TutorialSectionViewModelManager;
        
        [Inject("TutorialSection")]
        public IViewModelManager TutorialSectionViewModelManager {
            get {
                return this._TutorialSectionViewModelManager;
            }
            set {
                this._TutorialSectionViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialSectionViewModel> TutorialSectionViewModels {
            get {
                // Lazily filtered on each enumeration; entries that are not sections are skipped.
                return this.TutorialSectionViewModelManager.OfType<TutorialSectionViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            this.InitializeTutorialSection(((TutorialSectionViewModel)(viewModel)));
        }
        
        public virtual TutorialSectionViewModel CreateTutorialSection() {
            return ((TutorialSectionViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        /// <summary>
        /// Empty view models made by this controller are sections.
        /// </summary>
        public override ViewModel CreateEmpty() {
            return new TutorialSectionViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialSection(TutorialSectionViewModel viewModel) {
            viewModel.OpenSection.Action = this.OpenSectionHandler;
            viewModel.CloseSection.Action = this.CloseSectionHandler;
            viewModel.NextPart.Action = this.NextPartHandler;
            viewModel.SkipSection.Action = this.SkipSectionHandler;
            viewModel.CancelSection.Action = this.CancelSectionHandler;
            // The section is added only after all five signals are wired, so a section found in
            // the manager can already dispatch every command.
            TutorialSectionViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            TutorialSectionViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Each of these five methods is empty in this class, so a section command does nothing
        /// until a subclass overrides the matching method.
        /// </summary>
        public virtual void OpenSection(TutorialSectionViewModel viewModel) {
        }
        
        public virtual void CloseSection(TutorialSectionViewModel viewModel) {
        }
        
        public virtual void NextPart(TutorialSectionViewModel viewModel) {
        }
        
        public virtual void SkipSection(TutorialSectionViewModel viewModel) {
        }
        
        public virtual void CancelSection(TutorialSectionViewModel viewModel) {
        }
        
        public virtual void OpenSectionHandler(OpenSectionCommand command) {
            this.OpenSection(command.Sender as TutorialSectionViewModel);
        }
        
        public virtual void CloseSectionHandler(CloseSectionCommand command) {
            this.CloseSection(command.Sender as TutorialSectionViewModel);
        }
        
        public virtual void NextPartHandler(NextPartCommand command) {
            this.NextPart(command.Sender as TutorialSectionViewModel);
        }
        
        public virtual void SkipSectionHandler(SkipSectionCommand command) {
            this.SkipSection(command.Sender as TutorialSectionViewModel);
        }
        
        public virtual void CancelSectionHandler(CancelSectionCommand command) {
            // Cancel, skip and close each reach their own method, so a subclass can treat them
            // differently.
            this.CancelSection(command.Sender as TutorialSectionViewModel);
        }
    }
}

/*
 * Manages UITutorialSection view models on top of the section controller. CreateEmpty and
 * CreateUITutorialSection build them, and Initialize runs the base section setup and then adds
 * each one to the manager injected under "UITutorialSection". DisposingViewModel removes each one
 * again, so UITutorialSectionViewModels yields only registered ones of that type.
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
    /// UI sections: no command of their own beyond those of a section.
    /// </summary>
    public class UITutorialSectionControllerBase : TutorialSectionController {
        
        private IViewModelManager _UITutorialSectionViewModelManager;
        
        [Inject("UITutorialSection")]
        public IViewModelManager UITutorialSectionViewModelManager {
            get {
                return this._UITutorialSectionViewModelManager;
            }
            set {
                this._UITutorialSectionViewModelManager = value;
            }
        }
        
        public IEnumerable<UITutorialSectionViewModel> UITutorialSectionViewModels {
            get {
                // OfType skips any entry in the manager that is not a UITutorialSectionViewModel,
                // and the query runs again on each enumeration.
                return this.UITutorialSectionViewModelManager.OfType<UITutorialSectionViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type, after
            // base.Initialize has already run.
            this.InitializeUITutorialSection(((UITutorialSectionViewModel)(viewModel)));
        }
        
        public virtual UITutorialSectionViewModel CreateUITutorialSection() {
            return ((UITutorialSectionViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new UITutorialSectionViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeUITutorialSection(UITutorialSectionViewModel viewModel) {
            UITutorialSectionViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            UITutorialSectionViewModelManager.Remove(viewModel);
        }
    }
}

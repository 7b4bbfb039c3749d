/*
 * Adds a "TutorialGoalMenuFocus" manager on top of the goal controller and makes menu-focus goals
 * the type this controller builds when empty. Initialize calls the goal controller's Initialize
 * before adding the view model to its own manager, so one menu-focus goal is registered in every
 * manager up the chain. DisposingViewModel mirrors that order, letting the base remove it first.
 * No handler is wired here, since the view model adds no signal.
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
    /// Menu-focus goals: no command of their own beyond those of a goal.
    /// </summary>
    public class TutorialGoalMenuFocusControllerBase : TutorialGoalController {
        
        private IViewModelManager _TutorialGoalMenuFocusViewModelManager;
        
        [Inject("TutorialGoalMenuFocus")]
        public IViewModelManager TutorialGoalMenuFocusViewModelManager {
            get {
                return this._TutorialGoalMenuFocusViewModelManager;
            }
            set {
                this._TutorialGoalMenuFocusViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialGoalMenuFocusViewModel> TutorialGoalMenuFocusViewModels {
            get {
                return this.TutorialGoalMenuFocusViewModelManager.OfType<TutorialGoalMenuFocusViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Throws for a view model that is not a menu-focus goal, after the base Initialize has
            // already run on it.
            this.InitializeTutorialGoalMenuFocus(((TutorialGoalMenuFocusViewModel)(viewModel)));
        }
        
        public virtual TutorialGoalMenuFocusViewModel CreateTutorialGoalMenuFocus() {
            return ((TutorialGoalMenuFocusViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            // Overrides the goal controller's CreateEmpty so that empty view models made here are
            // menu-focus goals.
            return new TutorialGoalMenuFocusViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialGoalMenuFocus(TutorialGoalMenuFocusViewModel viewModel) {
            TutorialGoalMenuFocusViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            TutorialGoalMenuFocusViewModelManager.Remove(viewModel);
        }
    }
}

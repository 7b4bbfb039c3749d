/*
 * Extends the part controller so that a goal's GoalReached signal ends up calling the overridable
 * GoalReached method. Every goal is also tracked in the injected "TutorialGoal" manager.
 * Initialize runs the part controller's setup first, so one goal sits in both the part manager and
 * this one. DisposingViewModel lets the base remove it before taking it out of this manager.
 * Subclasses override GoalReached to react.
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
    /// Adds the GoalReached command to the part controller; the base initializer has already wired
    /// ActivatePart and FinishPart.
    /// </summary>
    public class TutorialGoalControllerBase : TutorialPartController {
        
        private IViewModelManager _TutorialGoalViewModelManager;
        
        [Inject("TutorialGoal")]
        public IViewModelManager TutorialGoalViewModelManager {
            get {
                return this._TutorialGoalViewModelManager;
            }
            set {
                this._TutorialGoalViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialGoalViewModel> TutorialGoalViewModels {
            get {
                // Filters the manager lazily each time it is read, skipping anything that is not a
                // goal.
                return this.TutorialGoalViewModelManager.OfType<TutorialGoalViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The explicit cast throws if a view model that is not a goal is passed in, after
            // base.Initialize has already run on it.
            this.InitializeTutorialGoal(((TutorialGoalViewModel)(viewModel)));
        }
        
        public virtual TutorialGoalViewModel CreateTutorialGoal() {
            // The cast throws if Create returns anything other than a goal; each call passes a
            // fresh GUID string.
            return ((TutorialGoalViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TutorialGoalViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialGoal(TutorialGoalViewModel viewModel) {
            viewModel.GoalReached.Action = this.GoalReachedHandler;
            TutorialGoalViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            TutorialGoalViewModelManager.Remove(viewModel);
        }
        
        public virtual void GoalReached(TutorialGoalViewModel viewModel) {
        }
        
        public virtual void GoalReachedHandler(GoalReachedCommand command) {
            // Because of "as", a sender that is not a goal reaches GoalReached as null.
            this.GoalReached(command.Sender as TutorialGoalViewModel);
        }
    }
}

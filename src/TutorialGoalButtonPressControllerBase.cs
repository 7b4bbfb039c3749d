/*
 * Registers button-press tutorial goals in their own manager, on top of the handling the goal
 * controller already gives them. Initialize runs the goal controller's step first, then casts the
 * model and adds it to the injected manager. DisposingViewModel runs the base disposal before
 * removing the model. No commands are wired here, so all behaviour comes from the goal controller
 * or a subclass.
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
    /// Button-press goals: no command of their own beyond those of a goal.
    /// </summary>
    public class TutorialGoalButtonPressControllerBase : TutorialGoalController {
        
        private IViewModelManager _TutorialGoalButtonPressViewModelManager;
        
        [Inject("TutorialGoalButtonPress")]
        public IViewModelManager TutorialGoalButtonPressViewModelManager {
            get {
                return this._TutorialGoalButtonPressViewModelManager;
            }
            set {
                this._TutorialGoalButtonPressViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialGoalButtonPressViewModel> TutorialGoalButtonPressViewModels {
            get {
                // This is lazy: each enumeration rereads the manager, and goals of other kinds
                // held there are skipped.
                return this.TutorialGoalButtonPressViewModelManager.OfType<TutorialGoalButtonPressViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Base first, so the goal wiring is done before registration; the cast throws for any
            // model that is not a button-press goal.
            this.InitializeTutorialGoalButtonPress(((TutorialGoalButtonPressViewModel)(viewModel)));
        }
        
        public virtual TutorialGoalButtonPressViewModel CreateTutorialGoalButtonPress() {
            // A fresh GUID string is the identifier, so each created goal gets a distinct one.
            return ((TutorialGoalButtonPressViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TutorialGoalButtonPressViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialGoalButtonPress(TutorialGoalButtonPressViewModel viewModel) {
            TutorialGoalButtonPressViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Removed only after the goal controller's disposal has run.
            TutorialGoalButtonPressViewModelManager.Remove(viewModel);
        }
    }
}

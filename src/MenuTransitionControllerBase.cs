/*
 * Routes the two commands of transition buttons to methods a derived controller can override.
 * InitializeMenuTransition points ActivateTransition and ActivateSceneTransition at their
 * handlers, then adds the view model to the manager injected under "MenuTransition".
 * DisposingViewModel removes it after the base disposal. The handlers cast the Sender with "as"
 * and call virtual methods that do nothing here.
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
    /// Generated controller for transition buttons. It routes the two transition commands to
    /// virtual methods.
    /// </summary>
    public class MenuTransitionControllerBase : Controller {
        
        /// <summary>
        /// Null until injected; Initialize and DisposingViewModel both use it.
        /// </summary>
        private IViewModelManager _MenuTransitionViewModelManager;
        
        public MenuTransitionControllerBase() {
        }
        
        [Inject("MenuTransition")]
        public IViewModelManager MenuTransitionViewModelManager {
            get {
                return this._MenuTransitionViewModelManager;
            }
            set {
                this._MenuTransitionViewModelManager = value;
            }
        }
        
        public IEnumerable<MenuTransitionViewModel> MenuTransitionViewModels {
            get {
                return this.MenuTransitionViewModelManager.OfType<MenuTransitionViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Throws InvalidCastException when handed a view model of another type.
            this.InitializeMenuTransition(((MenuTransitionViewModel)(viewModel)));
        }
        
        public virtual MenuTransitionViewModel CreateMenuTransition() {
            // A new GUID string makes each created view model's identifier unique.
            return ((MenuTransitionViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new MenuTransitionViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeMenuTransition(MenuTransitionViewModel viewModel) {
            // Both actions are set before registration, so a view model in the manager always has
            // its commands wired.
            viewModel.ActivateTransition.Action = this.ActivateTransitionHandler;
            viewModel.ActivateSceneTransition.Action = this.ActivateSceneTransitionHandler;
            MenuTransitionViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            MenuTransitionViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Empty hooks for a derived controller; they receive only the view model, because neither
        /// command carries an argument.
        /// </summary>
        public virtual void ActivateTransition(MenuTransitionViewModel viewModel) {
        }
        
        public virtual void ActivateSceneTransition(MenuTransitionViewModel viewModel) {
        }
        
        public virtual void ActivateTransitionHandler(ActivateTransitionCommand command) {
            // The hook gets null when the Sender is unset or of another type.
            this.ActivateTransition(command.Sender as MenuTransitionViewModel);
        }
        
        public virtual void ActivateSceneTransitionHandler(ActivateSceneTransitionCommand command) {
            this.ActivateSceneTransition(command.Sender as MenuTransitionViewModel);
        }
    }
}

/*
 * Routes the menu manager's commands from its view models to methods a derived controller can
 * override. When a view model is initialized, InitializeMenuManager points each of its six command
 * signals at a handler and then adds the view model to the manager injected under "MenuManager".
 * DisposingViewModel takes it out again. Each handler casts the command's Sender with "as" and
 * calls the matching virtual method, which does nothing here, so all behaviour lives in an
 * override. The shared MenuManager view model and the manager are both injected under the key
 * "MenuManager".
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
    /// Generated controller for the menu manager. It routes the manager's six commands to virtual
    /// methods.
    /// </summary>
    public class MenuManagerControllerBase : Controller {
        
        /// <summary>
        /// Filled by injection and null until the container sets it; every registration, removal
        /// and lookup below goes through it.
        /// </summary>
        private IViewModelManager _MenuManagerViewModelManager;
        
        private MenuManagerViewModel _MenuManager;
        
        public MenuManagerControllerBase() {
        }
        
        [Inject("MenuManager")]
        public IViewModelManager MenuManagerViewModelManager {
            get {
                return this._MenuManagerViewModelManager;
            }
            set {
                this._MenuManagerViewModelManager = value;
            }
        }
        
        [Inject("MenuManager")]
        public MenuManagerViewModel MenuManager {
            get {
                return this._MenuManager;
            }
            set {
                this._MenuManager = value;
            }
        }
        
        public IEnumerable<MenuManagerViewModel> MenuManagerViewModels {
            get {
                // Filters lazily, so each enumeration shows the view models registered at that
                // moment.
                return this.MenuManagerViewModelManager.OfType<MenuManagerViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if a view model of another type reaches this
        /// controller.
        /// </summary>
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            this.InitializeMenuManager(((MenuManagerViewModel)(viewModel)));
        }
        
        public virtual MenuManagerViewModel CreateMenuManager() {
            // A new GUID string as identifier gives every call a distinct id.
            return ((MenuManagerViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new MenuManagerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeMenuManager(MenuManagerViewModel viewModel) {
            // All six actions are set before the view model is added to the manager, so a
            // registered view model always has its commands wired.
            viewModel.TransitionSimul.Action = this.TransitionSimulHandler;
            viewModel.CloseCurrentMenu.Action = this.CloseCurrentMenuHandler;
            viewModel.TransitionAdd.Action = this.TransitionAddHandler;
            viewModel.DisableMenu.Action = this.DisableMenuHandler;
            viewModel.AddMenuStack.Action = this.AddMenuStackHandler;
            viewModel.TransitionPopup.Action = this.TransitionPopupHandler;
            MenuManagerViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // The view model leaves the manager only after the base disposal has run.
            MenuManagerViewModelManager.Remove(viewModel);
        }
        
        public virtual void CloseCurrentMenu(MenuManagerViewModel viewModel) {
        }
        
        public virtual void TransitionSimulHandler(TransitionSimulCommand command) {
            // The "as" cast yields null when the Sender is not a MenuManagerViewModel, and the
            // hook then receives null rather than an exception.
            this.TransitionSimul(command.Sender as MenuManagerViewModel, command.Argument);
        }
        
        public virtual void CloseCurrentMenuHandler(CloseCurrentMenuCommand command) {
            this.CloseCurrentMenu(command.Sender as MenuManagerViewModel);
        }
        
        public virtual void TransitionAddHandler(TransitionAddCommand command) {
            this.TransitionAdd(command.Sender as MenuManagerViewModel, command.Argument);
        }
        
        public virtual void DisableMenuHandler(DisableMenuCommand command) {
            this.DisableMenu(command.Sender as MenuManagerViewModel, command.Argument);
        }
        
        /// <summary>
        /// AddMenuStack has no single argument, so the whole command is passed on.
        /// </summary>
        public virtual void AddMenuStackHandler(AddMenuStackCommand command) {
            // The override reads MenuStack from the command itself.
            this.AddMenuStack(command.Sender as MenuManagerViewModel, command);
        }
        
        public virtual void TransitionPopupHandler(TransitionPopupCommand command) {
            this.TransitionPopup(command.Sender as MenuManagerViewModel, command.Argument);
        }
        
        /// <summary>
        /// Empty hooks that a derived controller overrides to act on each command; the argument is
        /// passed through exactly as sent, null included.
        /// </summary>
        public virtual void TransitionSimul(MenuManagerViewModel viewModel, string arg) {
        }
        
        public virtual void TransitionAdd(MenuManagerViewModel viewModel, string arg) {
        }
        
        public virtual void DisableMenu(MenuManagerViewModel viewModel, MenuDisableType arg) {
        }
        
        public virtual void AddMenuStack(MenuManagerViewModel viewModel, AddMenuStackCommand arg) {
        }
        
        public virtual void TransitionPopup(MenuManagerViewModel viewModel, string arg) {
        }
    }
}

/*
 * Wires the consumable manager view model's four commands (check, activate, select, unselect) to
 * virtual methods that a subclass overrides. It also registers each initialized manager with an
 * injected view-model manager. Initialize casts the view model and runs
 * InitializeConsumableManager, which sets the command actions before registering. Each handler
 * then unpacks the command's sender, and for select and unselect its Argument, and calls the
 * matching virtual method.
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
    
    
    public class ConsumableManagerControllerBase : Controller {
        
        private IViewModelManager _ConsumableManagerViewModelManager;
        
        private ConsumableManagerViewModel _ConsumableManager;
        
        public ConsumableManagerControllerBase() {
        }
        
        /// <summary>
        /// This manager and the ConsumableManager property below are injected under the same name,
        /// "ConsumableManager", and the container tells them apart by type.
        /// </summary>
        [Inject("ConsumableManager")]
        public IViewModelManager ConsumableManagerViewModelManager {
            get {
                return this._ConsumableManagerViewModelManager;
            }
            set {
                this._ConsumableManagerViewModelManager = value;
            }
        }
        
        [Inject("ConsumableManager")]
        public ConsumableManagerViewModel ConsumableManager {
            get {
                return this._ConsumableManager;
            }
            set {
                this._ConsumableManager = value;
            }
        }
        
        public IEnumerable<ConsumableManagerViewModel> ConsumableManagerViewModels {
            get {
                // The result is a live filter over the registered view models, not a snapshot.
                return this.ConsumableManagerViewModelManager.OfType<ConsumableManagerViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Throws InvalidCastException if the view model is not a ConsumableManagerViewModel.
            this.InitializeConsumableManager(((ConsumableManagerViewModel)(viewModel)));
        }
        
        public virtual ConsumableManagerViewModel CreateConsumableManager() {
            // Each call creates a new instance whose identifier is a new GUID string.
            return ((ConsumableManagerViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new ConsumableManagerViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeConsumableManager(ConsumableManagerViewModel viewModel) {
            viewModel.CheckActiveConsumables.Action = this.CheckActiveConsumablesHandler;
            viewModel.ActivateConsumables.Action = this.ActivateConsumablesHandler;
            viewModel.SelectConsumable.Action = this.SelectConsumableHandler;
            viewModel.UnselectConsumable.Action = this.UnselectConsumableHandler;
            // Registration comes last, so a registered manager already has all four command
            // actions set.
            ConsumableManagerViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            // Disposal undoes the registration made in InitializeConsumableManager.
            ConsumableManagerViewModelManager.Remove(viewModel);
        }
        
        public virtual void CheckActiveConsumables(ConsumableManagerViewModel viewModel) {
        }
        
        public virtual void ActivateConsumables(ConsumableManagerViewModel viewModel) {
        }
        
        public virtual void CheckActiveConsumablesHandler(CheckActiveConsumablesCommand command) {
            this.CheckActiveConsumables(command.Sender as ConsumableManagerViewModel);
        }
        
        public virtual void ActivateConsumablesHandler(ActivateConsumablesCommand command) {
            this.ActivateConsumables(command.Sender as ConsumableManagerViewModel);
        }
        
        public virtual void SelectConsumableHandler(SelectConsumableCommand command) {
            // The sender is cast with "as", so it arrives as null if it is not a manager view
            // model. The consumable itself arrives separately through the command's Argument.
            this.SelectConsumable(command.Sender as ConsumableManagerViewModel, command.Argument);
        }
        
        public virtual void UnselectConsumableHandler(UnselectConsumableCommand command) {
            this.UnselectConsumable(command.Sender as ConsumableManagerViewModel, command.Argument);
        }
        
        public virtual void SelectConsumable(ConsumableManagerViewModel viewModel, ConsumableViewModel arg) {
        }
        
        public virtual void UnselectConsumable(ConsumableManagerViewModel viewModel, ConsumableViewModel arg) {
        }
    }
}

/*
 * Connects each consumable view model's three commands (activate, deactivate, try-select) to
 * virtual methods that a subclass overrides. It also registers every initialized consumable with
 * the injected "Consumable" view-model manager and removes it again on disposal. Initialize casts
 * the incoming view model, wires its commands through InitializeConsumable, and then adds it to
 * the manager. From then on, each executed command reaches a handler that unpacks the sender and
 * calls the matching virtual method.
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
    
    
    public class ConsumableControllerBase : Controller {
        
        private IViewModelManager _ConsumableViewModelManager;
        
        private ConsumableManagerViewModel _ConsumableManager;
        
        public ConsumableControllerBase() {
        }
        
        [Inject("Consumable")]
        public IViewModelManager ConsumableViewModelManager {
            get {
                return this._ConsumableViewModelManager;
            }
            set {
                this._ConsumableViewModelManager = value;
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
        
        public IEnumerable<ConsumableViewModel> ConsumableViewModels {
            get {
                // The result is a live filter over the registered view models, so it reflects
                // later additions and removals.
                return this.ConsumableViewModelManager.OfType<ConsumableViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // Throws InvalidCastException if the view model is not a ConsumableViewModel.
            this.InitializeConsumable(((ConsumableViewModel)(viewModel)));
        }
        
        public virtual ConsumableViewModel CreateConsumable() {
            // A fresh GUID string becomes the identifier, so each call creates a separate
            // instance.
            return ((ConsumableViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new ConsumableViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeConsumable(ConsumableViewModel viewModel) {
            viewModel.ActivateConsumable.Action = this.ActivateConsumableHandler;
            viewModel.DeactivateConsumable.Action = this.DeactivateConsumableHandler;
            viewModel.TrySelectConsumable.Action = this.TrySelectConsumableHandler;
            // Registration happens only after the command actions are set, so any consumable the
            // manager lists is already wired.
            ConsumableViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            ConsumableViewModelManager.Remove(viewModel);
        }
        
        public virtual void ActivateConsumable(ConsumableViewModel viewModel) {
        }
        
        public virtual void DeactivateConsumable(ConsumableViewModel viewModel) {
        }
        
        public virtual void TrySelectConsumable(ConsumableViewModel viewModel) {
        }
        
        public virtual void ActivateConsumableHandler(ActivateConsumableCommand command) {
            // The "as" cast gives null when the sender is not a ConsumableViewModel, and that null
            // is what the virtual method receives.
            this.ActivateConsumable(command.Sender as ConsumableViewModel);
        }
        
        public virtual void DeactivateConsumableHandler(DeactivateConsumableCommand command) {
            this.DeactivateConsumable(command.Sender as ConsumableViewModel);
        }
        
        public virtual void TrySelectConsumableHandler(TrySelectConsumableCommand command) {
            this.TrySelectConsumable(command.Sender as ConsumableViewModel);
        }
    }
}

/*
 * Connects setting item view models to this controller. InitializeSettingItem points each model's
 * ChangeStringValue, ChangeNumberValue, ChangeBoolValue and LoadValue signals at the matching
 * Handler methods and registers the model with the "SettingItem" manager. DisposingViewModel
 * removes it again. Each handler takes the command's Sender, plus the Argument for the change
 * commands, and passes them to an empty virtual method that subclasses fill in.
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
    /// Generated controller for setting items. It routes the change and load commands to virtual
    /// methods.
    /// </summary>
    public class SettingItemControllerBase : Controller {
        
        private IViewModelManager _SettingItemViewModelManager;
        
        public SettingItemControllerBase() {
        }
        
        [Inject("SettingItem")]
        public IViewModelManager SettingItemViewModelManager {
            get {
                return this._SettingItemViewModelManager;
            }
            set {
                this._SettingItemViewModelManager = value;
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws for any view model that is not a SettingItemViewModel.
            this.InitializeSettingItem(((SettingItemViewModel)(viewModel)));
        }
        
        public override ViewModel CreateEmpty() {
            return new SettingItemViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeSettingItem(SettingItemViewModel viewModel) {
            // Setting Action replaces any earlier handler, so a subclass must assign its own after
            // this base call. The signals are null until the model's Bind has built them, and
            // these lines would then throw.
            viewModel.ChangeStringValue.Action = this.ChangeStringValueHandler;
            viewModel.ChangeNumberValue.Action = this.ChangeNumberValueHandler;
            viewModel.ChangeBoolValue.Action = this.ChangeBoolValueHandler;
            viewModel.LoadValue.Action = this.LoadValueHandler;
            SettingItemViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            SettingItemViewModelManager.Remove(viewModel);
        }
        
        public virtual void ChangeStringValueHandler(ChangeStringValueCommand command) {
            // A Sender of another type reaches ChangeStringValue as null, while the Argument is
            // passed through unchanged.
            this.ChangeStringValue(command.Sender as SettingItemViewModel, command.Argument);
        }
        
        public virtual void ChangeNumberValueHandler(ChangeNumberValueCommand command) {
            this.ChangeNumberValue(command.Sender as SettingItemViewModel, command.Argument);
        }
        
        public virtual void ChangeBoolValueHandler(ChangeBoolValueCommand command) {
            this.ChangeBoolValue(command.Sender as SettingItemViewModel, command.Argument);
        }
        
        public virtual void LoadValueHandler(LoadValueCommand command) {
            // LoadValue carries no argument, so only the sender is forwarded.
            this.LoadValue(command.Sender as SettingItemViewModel);
        }
        
        public virtual void ChangeStringValue(SettingItemViewModel viewModel, string arg) {
        }
        
        public virtual void ChangeNumberValue(SettingItemViewModel viewModel, float arg) {
        }
        
        public virtual void ChangeBoolValue(SettingItemViewModel viewModel, bool arg) {
        }
        
        public virtual void LoadValue(SettingItemViewModel viewModel) {
        }
    }
}

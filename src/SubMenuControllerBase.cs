/*
 * Wires every sub-menu view model to this controller. Initialize casts the model, and
 * InitializeSubMenu points its three command signals at the handler methods and adds it to the
 * injected manager; DisposingViewModel takes it out again. Each handler takes the Sender from the
 * command and passes it to an empty virtual method, which a subclass overrides with the real
 * behaviour. SubMenuViewModels reads the manager, so it lists only models that were initialized
 * and not yet disposed.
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
    /// Generated controller for sub-menus. It routes the three sub-menu commands to virtual
    /// methods and keeps every sub-menu in its manager.
    /// </summary>
    public class SubMenuControllerBase : Controller {
        
        private IViewModelManager _SubMenuViewModelManager;
        
        public SubMenuControllerBase() {
        }
        
        /// <summary>
        /// The manager is injected under the key "SubMenu". It must be in place before Initialize
        /// or DisposingViewModel, since both call it.
        /// </summary>
        [Inject("SubMenu")]
        public IViewModelManager SubMenuViewModelManager {
            get {
                return this._SubMenuViewModelManager;
            }
            set {
                this._SubMenuViewModelManager = value;
            }
        }
        
        public IEnumerable<SubMenuViewModel> SubMenuViewModels {
            get {
                return this.SubMenuViewModelManager.OfType<SubMenuViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // This is a direct cast, so initializing a model of another type here throws
            // InvalidCastException.
            this.InitializeSubMenu(((SubMenuViewModel)(viewModel)));
        }
        
        public virtual SubMenuViewModel CreateSubMenu() {
            // Each call uses a fresh GUID string as the identifier, so every created sub-menu gets
            // a new one.
            return ((SubMenuViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new SubMenuViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeSubMenu(SubMenuViewModel viewModel) {
            viewModel.OpenSubMenu.Action = this.OpenSubMenuHandler;
            viewModel.CloseSubMenu.Action = this.CloseSubMenuHandler;
            viewModel.FinishAnimation.Action = this.FinishAnimationHandler;
            SubMenuViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            SubMenuViewModelManager.Remove(viewModel);
        }
        
        public virtual void OpenSubMenu(SubMenuViewModel viewModel) {
        }
        
        public virtual void CloseSubMenu(SubMenuViewModel viewModel) {
        }
        
        public virtual void FinishAnimation(SubMenuViewModel viewModel) {
        }
        
        public virtual void OpenSubMenuHandler(OpenSubMenuCommand command) {
            // The as-cast gives null when Sender is unset or is not a SubMenuViewModel, so
            // OpenSubMenu may receive null.
            this.OpenSubMenu(command.Sender as SubMenuViewModel);
        }
        
        public virtual void CloseSubMenuHandler(CloseSubMenuCommand command) {
            this.CloseSubMenu(command.Sender as SubMenuViewModel);
        }
        
        public virtual void FinishAnimationHandler(FinishAnimationCommand command) {
            this.FinishAnimation(command.Sender as SubMenuViewModel);
        }
    }
}

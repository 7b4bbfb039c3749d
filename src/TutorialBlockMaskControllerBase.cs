/*
 * Connects tutorial block mask view models to controller logic. When a mask is initialized, its
 * MaskFadeIn and MaskFadeOut signals get this controller's handlers as their actions, and the mask
 * joins the injected manager. Disposal removes the mask after the base controller's own step. Each
 * handler takes the sending mask out of the command and calls the matching empty virtual method,
 * which a subclass overrides to do the fading.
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
    /// Wires the fade commands of the block mask to virtual methods and keeps the mask in the
    /// "TutorialBlockMask" manager.
    /// </summary>
    public class TutorialBlockMaskControllerBase : Controller {
        
        private IViewModelManager _TutorialBlockMaskViewModelManager;
        
        [Inject("TutorialBlockMask")]
        public IViewModelManager TutorialBlockMaskViewModelManager {
            get {
                return this._TutorialBlockMaskViewModelManager;
            }
            set {
                this._TutorialBlockMaskViewModelManager = value;
            }
        }
        
        public IEnumerable<TutorialBlockMaskViewModel> TutorialBlockMaskViewModels {
            get {
                return this.TutorialBlockMaskViewModelManager.OfType<TutorialBlockMaskViewModel>();
            }
        }
        
        public override void Setup() {
            base.Setup();
        }
        
        public override void Initialize(ViewModel viewModel) {
            base.Initialize(viewModel);
            // The cast throws if a model of another type is routed here.
            this.InitializeTutorialBlockMask(((TutorialBlockMaskViewModel)(viewModel)));
        }
        
        public virtual TutorialBlockMaskViewModel CreateTutorialBlockMask() {
            // The identifier is a fresh GUID string, so no two calls share one.
            return ((TutorialBlockMaskViewModel)(this.Create(Guid.NewGuid().ToString())));
        }
        
        public override ViewModel CreateEmpty() {
            return new TutorialBlockMaskViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeTutorialBlockMask(TutorialBlockMaskViewModel viewModel) {
            // A subclass that overrides this method without calling it leaves both fade signals
            // unwired and the mask out of the manager.
            viewModel.MaskFadeIn.Action = this.MaskFadeInHandler;
            viewModel.MaskFadeOut.Action = this.MaskFadeOutHandler;
            TutorialBlockMaskViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(ViewModel viewModel) {
            base.DisposingViewModel(viewModel);
            TutorialBlockMaskViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Empty here; overrides receive the mask that sent the command.
        /// </summary>
        public virtual void MaskFadeIn(TutorialBlockMaskViewModel viewModel) {
        }
        
        public virtual void MaskFadeOut(TutorialBlockMaskViewModel viewModel) {
        }
        
        public virtual void MaskFadeInHandler(MaskFadeInCommand command) {
            // The as-cast never throws: a missing Sender, or one of another type, becomes null and
            // is passed on, so overrides must handle null.
            this.MaskFadeIn(command.Sender as TutorialBlockMaskViewModel);
        }
        
        public virtual void MaskFadeOutHandler(MaskFadeOutCommand command) {
            this.MaskFadeOut(command.Sender as TutorialBlockMaskViewModel);
        }
    }
}

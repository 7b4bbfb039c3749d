/*
 * Gives each consumable its starting state and behaviour on top of the command wiring in
 * ConsumableControllerBase. Activation counts a use for Apply-type items and marks the item
 * active, deactivation clears both, and a selection request is passed on to the shared consumable
 * manager.
 */
namespace Draterex
{
    using uFrame.MVVM;
    using uFrame.IOC;
    using uFrame.Kernel;
    using UniRx;
    using UnityEngine;
    
    
    public class ConsumableController : ConsumableControllerBase {
        
        public override void InitializeConsumable(ConsumableViewModel viewModel) {
            base.InitializeConsumable(viewModel);
            // Every consumable starts selectable, unused and priced at 20; a Cost assigned after
            // initialization replaces this default.
            viewModel.Available = true;
            viewModel.ActiveTime = 0;
            viewModel.Cost = 20;
        }
        
        public override void ActivateConsumable(ConsumableViewModel viewModel) {
            base.ActivateConsumable(viewModel);
            Debug.Log(viewModel.Identifier + " type: " + viewModel.ConsumableType);
            // Only Apply-type items gather ActiveTime. The manager's check drops an active item
            // once ActiveTime reaches its Duration, so with Duration 1 a single activation uses it
            // up.
            if (viewModel.ConsumableType == ConsumableType.Apply) {
                viewModel.ActiveTime = viewModel.ActiveTime + 1;
            }
            viewModel.Active = true;
        }
        
        public override void DeactivateConsumable(ConsumableViewModel viewModel) {
            base.DeactivateConsumable(viewModel);
            viewModel.ActiveTime = 0;
            viewModel.Active = false;
        }
        
        public override void TrySelectConsumable(ConsumableViewModel viewModel) {
            base.TrySelectConsumable(viewModel);
            // The manager's SelectConsumable command toggles this item in or out of the current
            // selection.
            this.ConsumableManager.ExecuteSelectConsumable(viewModel);
        }
    }
}

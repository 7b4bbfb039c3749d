/*
 * Runs the consumable shop: the player selects up to four consumables, sees the summed price, and
 * pays in gold to activate them. Initialization mirrors the player's gold into Budget and recounts
 * the price whenever AdWatched changes. SelectedConsumables holds the current picks and
 * ActiveConsumables holds items already running. CountCost is called after every change to the
 * selection, so ActivationCost always matches it. ActivateConsumables charges that cost, and
 * CheckActiveConsumables later drops used-up items and carries the rest back into the selection.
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
    using UnityEngine;
    
    
    public class ConsumableManagerController : ConsumableManagerControllerBase {
        
        [Inject]
        public InventoryService InventoryService;
        
        [Inject("MenuManager")]
        public MenuManagerViewModel MenuManager;
        
        private bool debug = false;
        
        public override void InitializeConsumableManager(ConsumableManagerViewModel viewModel) {
            base.InitializeConsumableManager(viewModel);
            InventoryResourceViewModel budget = this.InventoryService.GetResource("Player", "Gold");
            viewModel.CanActivate = true;
            viewModel.Budget = budget.Count;
            // Both subscriptions are tied to the view model's lifetime through DisposeWith.
            budget.CountProperty.Subscribe(delegate (int money) {
                        viewModel.Budget = money;
                    }).DisposeWith(viewModel);
            viewModel.AdWatchedProperty.Subscribe(delegate (bool _) {
                        this.CountCost(viewModel);
                    }).DisposeWith(viewModel);
        }
        
        public override void CheckActiveConsumables(ConsumableManagerViewModel viewModel) {
            base.CheckActiveConsumables(viewModel);
            // The selection is rebuilt from the survivors of the active list.
            viewModel.SelectedConsumables.Clear();
            // The loop walks backward so that RemoveAt never shifts an index still to be visited.
            // As a result, the kept items enter the selection in reverse order.
            for (int i = viewModel.ActiveConsumables.Count - 1; (i >= 0); i = (i - 1)) {
                ConsumableViewModel consumable = viewModel.ActiveConsumables[i];
                if ((consumable.ActiveTime >= consumable.Duration)) {
                    viewModel.ActiveConsumables.RemoveAt(i);
                }
                else {
                    viewModel.SelectedConsumables.Add(consumable);
                }
            }
            this.CountCost(viewModel);
        }
        
        public override void ActivateConsumables(ConsumableManagerViewModel viewModel) {
            base.ActivateConsumables(viewModel);
            // When activation is blocked, nothing is activated and no gold is taken.
            if ((viewModel.CanActivate == false)) {
                return;
            }
            foreach (ConsumableViewModel c in viewModel.SelectedConsumables) {
                c.ExecuteActivateConsumable();
                // An item that is already active is activated again but not listed twice.
                if (viewModel.ActiveConsumables.Contains(c)) {
                    continue;
                }
                viewModel.ActiveConsumables.Add(c);
            }
            // Activation charges the price computed before the selection is cleared. Items that
            // were already active were left out of that price by CountCost.
            this.InventoryService.RemoveResource("Player", "Gold", viewModel.ActivationCost);
            viewModel.SelectedConsumables.Clear();
            // Clearing AdWatched lets the AdWatched subscription recount the cost, which comes to
            // 0 on the now-empty selection.
            viewModel.AdWatched = false;
            this.MenuManager.ExecuteTransitionSimul("HUD");
        }
        
        public override void SelectConsumable(ConsumableManagerViewModel viewModel, ConsumableViewModel arg) {
            base.SelectConsumable(viewModel, arg);
            if (this.debug) {
                Debug.Log(("Trying to select " + arg.Identifier));
            }
            // Choosing an item that is already selected toggles it off through the Unselect
            // command.
            if (viewModel.SelectedConsumables.Contains(arg)) {
                viewModel.ExecuteUnselectConsumable(arg);
                return;
            }
            // A fifth pick is ignored, but the cost is still recounted below.
            if ((viewModel.SelectedConsumables.Count < 4)) {
                viewModel.SelectedConsumables.Add(arg);
                arg.Available = false;
                if (this.debug) {
                    Debug.Log((arg.Identifier + " selected"));
                }
            }
            this.CountCost(viewModel);
        }
        
        public override void UnselectConsumable(ConsumableManagerViewModel viewModel, ConsumableViewModel arg) {
            base.UnselectConsumable(viewModel, arg);
            if ((arg == null)) {
                return;
            }
            viewModel.SelectedConsumables.Remove(arg);
            arg.Available = true;
            this.CountCost(viewModel);
        }
        
        /// <summary>
        /// The price is the sum of Cost over the selection, skipping items that are already active.
        /// A watched ad makes the last selected item free. Example: picks costing 20, 30 and 50
        /// with AdWatched set give endCount 2 and a total of 50. With an empty selection endCount
        /// becomes -1, the loop never runs, and the total is 0.
        /// </summary>
        private void CountCost(ConsumableManagerViewModel viewModel) {
            int totalCost = 0;
            int endCount = viewModel.SelectedConsumables.Count;
            if (viewModel.AdWatched) {
                endCount = (endCount - 1);
            }
            for (int i = 0; (i < endCount); i = (i + 1)) {
                if (viewModel.ActiveConsumables.Contains(viewModel.SelectedConsumables[i])) {
                    continue;
                }
                totalCost = (totalCost + viewModel.SelectedConsumables[i].Cost);
            }
            viewModel.ActivationCost = totalCost;
        }
    }
}

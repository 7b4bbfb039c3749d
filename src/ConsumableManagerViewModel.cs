/*
 * Lets the consumable manager activate only when the player's gold covers the activation cost,
 * reading gold from the injected inventory service and plugging into the base class's computed
 * CanActivate.
 */
using System;
using System.Linq;
using Draterex;
using UnityEngine;
using UnityEngine.UI;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.IOC;
using uFrame.MVVM.Commands;
using uFrame.MVVM.Services;

namespace Draterex
{
	public class ConsumableManagerViewModel : ConsumableManagerViewModelBase {

        [Inject]
        public InventoryService InventoryService;
    
        public ConsumableManagerViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }

        public override bool ComputeCanActivate() {
            // The comparison is strict, so 50 gold against a cost of 50 passes.
            if (InventoryService.GetResource("Player", "Gold").Count < ActivationCost) {
                Debug.Log("Cost is too high");
                return false;
            }
            return true;
        }
    }
}

/*
 * Builds the catalogue of consumables from the "Consumables" JSON object once the kernel has
 * loaded, and answers lookups against it. Each key of that object becomes one ConsumableViewModel.
 * Its fields come from the entry's itemID, value, cost and description.
 */
namespace Draterex
{
    using UnityEngine;
    using System.Collections.Generic;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.IOC;
    using uFrame.Attributes;
    using SimpleJSON;
    using UniRx;
    using System.Linq;
    
    public class ConsumableServiceBase : SystemServiceMonoBehavior {

        public override void Setup() {
            base.Setup();
        }
    }

    public class ConsumableService : ConsumableServiceBase
    {
        [Inject]
        public ValueLoaderService ValueLoaderService;

        private List<ConsumableViewModel> _consumables = new List<ConsumableViewModel>();

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            // Loading waits for KernelLoaded so that the injected ValueLoaderService and the
            // view-model creation it relies on are available.
            LoadConsumables();
        }

        private void LoadConsumables()
        {
            var items = ValueLoaderService.GetObject("Consumables");
            foreach (string itemName in (items as JSONClass).keys)
            {
                var consumable = this.CreateViewModel<ConsumableViewModel>();
                var node = items[itemName];
                consumable.Identifier = itemName;
                consumable.ItemID = node["itemID"].AsInt;
                consumable.EffectValue = node["value"].AsFloat;
                consumable.Cost = node["cost"].AsInt;
                consumable.Description = node["description"];
                // Duration is fixed at 1 for every item, so one counted activation uses it up.
                consumable.Duration = 1;
                _consumables.Add(consumable);
            }
        }

        public ConsumableViewModel GetConsumable(string consumableName)
        {
            // Returns null when no identifier matches, and returns the first match if two share a
            // name.
            return _consumables.FirstOrDefault(consumable => consumable.Identifier == consumableName);
        }

        public ConsumableViewModel GetConsumable(int itemID)
        {
            // Returns null if no item has this ID, and returns the first one loaded if several
            // share it.
            return _consumables.FirstOrDefault(consumable => consumable.ItemID == itemID);
        }
    }

}

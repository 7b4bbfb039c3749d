/*
 * Shows the consumables chosen before a game in a fixed set of slot transforms and lets the player
 * remove them by slot. When a consumable is selected, a free slot is activated and recorded in
 * usedSlots. When it is removed, that slot is hidden and its record dropped. The cost label turns
 * red when the activation cost exceeds the manager's budget.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.Attributes;
using uFrame.IOC;

namespace Draterex
{
    public class PreGameConsumableSelection : PreGameConsumableSelectionBase
    {
        public List<Transform> consumableSlots = new List<Transform>();

        public Text CostText;

        public bool debug = false;

        public Text descriptionText;

        /// <summary>
        /// Maps each selected consumable to the slot showing it; Dictionary.Add throws on a
        /// duplicate key, so one consumable can occupy only one slot.
        /// </summary>
        Dictionary<ConsumableViewModel, Transform> usedSlots = new Dictionary<ConsumableViewModel, Transform>(); 

        public override void ConsumablesOnAdd(InventoryItemViewModel arg1)
        {
        }

        public override void ConsumablesOnRemove(InventoryItemViewModel arg1)
        {
        }

        public override void ActiveConsumablesOnAdd(ConsumableViewModel arg1)
        {
        }

        public override void ActiveConsumablesOnRemove(ConsumableViewModel arg1)
        {
        }

        /// <summary>
        /// Takes the first slot that is not active in the hierarchy, then shows only the child
        /// whose name equals the consumable's Identifier.
        /// </summary>
        public override void SelectedConsumablesOnAdd(ConsumableViewModel arg1)
        {
            Transform slot = consumableSlots.FirstOrDefault(iconSlot => !iconSlot.gameObject.activeInHierarchy);

            usedSlots.Add(arg1, slot);

            slot.gameObject.SetActive(true);

            descriptionText.text = arg1.Description;

            foreach (Transform child in slot.transform)
            {
                child.gameObject.SetActive(child.name == arg1.Identifier);
            }
        }

        public override void SelectedConsumablesOnRemove(ConsumableViewModel arg1)
        {
            descriptionText.text = arg1.Description;
            usedSlots[arg1].gameObject.SetActive(false);

            usedSlots.Remove(arg1);
        }

        public void ExecuteUnselectConsumable(int slot)
        {
            if (debug)
            {
                Debug.Log("Trying to unselect slot " + slot);
            }

            // An index past the end falls back to the last selected item: with three selected,
            // slot 5 unselects index 2, and with none selected nothing happens.
            if (slot < ConsumableManager.SelectedConsumables.Count)
            {
                ExecuteUnselectConsumable(ConsumableManager.SelectedConsumables[slot]);
            }
            else if (ConsumableManager.SelectedConsumables.Count > 0)
            {
                ExecuteUnselectConsumable(ConsumableManager.SelectedConsumables[ConsumableManager.SelectedConsumables.Count - 1]);
            }
        }

        public void ExecuteUnselectConsumable(Transform slot)
        {
            if (debug)
            {
                Debug.Log("Trying to unselect slot " + slot);
            }

            // Looks up which consumable owns the given slot through usedSlots.
            ExecuteUnselectConsumable(usedSlots.FirstOrDefault(usedSlot => usedSlot.Value == slot).Key);
        }

        private void CheckSlots()
        {
        }

        public override void ActivationCostChanged(int arg1)
        {
            // A cost equal to the budget still counts as affordable and stays white.
            if (arg1 > ConsumableManager.Budget)
            {
                CostText.color = Color.red;
            }
            else
            {
                CostText.color = Color.white;
            }
            CostText.text = arg1.ToString();
            
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();

            ExecuteCheckActiveConsumables();
        }
    }
}

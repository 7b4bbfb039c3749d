using Draterex;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.Serialization;

namespace Draterex
{
	/// <summary>
	/// One item of an inventory list (the element type of ConsumableManager.Consumables). It holds
	/// no properties of its own.
	/// </summary>
	public class InventoryItemViewModelBase : ViewModel {
    
        public InventoryItemViewModelBase(
            IEventAggregator aggregator) : 
                base(aggregator)
        {
        }
    }
}

using Draterex;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;

namespace Draterex
{
	/// <summary>
	/// This is the hand-written side of the inventory item view model. Add behaviour here rather
	/// than in the generated base.
	/// </summary>
	public class InventoryItemViewModel : InventoryItemViewModelBase {
    
        public InventoryItemViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}

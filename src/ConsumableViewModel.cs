/*
 * Concrete consumable view model that adds nothing to the base and only passes the event
 * aggregator through.
 */
using Draterex;
using UnityEngine;
using UnityEngine.UI;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Commands;
using uFrame.MVVM.Services;

namespace Draterex
{
	public class ConsumableViewModel : ConsumableViewModelBase {
    
        public ConsumableViewModel(IEventAggregator aggregator) : base(aggregator)
        {
        }
    }
}

/*
 * Concrete racer view model that adds nothing and only forwards the event aggregator to its
 * generated base.
 */
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
	public class RacerViewModel : RacerViewModelBase
	{
		/// <summary>
		/// Constructor implementation.
		/// </summary>
		public RacerViewModel(IEventAggregator aggregator) : base(aggregator)
		{
		}
	}
}

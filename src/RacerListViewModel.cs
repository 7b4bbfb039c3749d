/*
 * Concrete racer-list view model that adds nothing and only forwards the event aggregator to its
 * generated base.
 */
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
	public class RacerListViewModel : RacerListViewModelBase
	{
		/// <summary>
		/// Constructor implementation.
		/// </summary>
		public RacerListViewModel(IEventAggregator aggregator) : base(aggregator)
		{
		}
	}
}

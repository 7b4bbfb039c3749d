/*
 * Concrete race view model that adds nothing and passes the event aggregator to its generated
 * base; the tuner race derives from it.
 */
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
	public class RaceViewModel : RaceViewModelBase
	{
		/// <summary>
		/// Constructor implementation.
		/// </summary>
		public RaceViewModel(IEventAggregator aggregator) : base(aggregator)
		{
		}
	}
}

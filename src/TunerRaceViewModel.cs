/*
 * Concrete tuner-race view model that adds nothing and only forwards the event aggregator to its
 * generated base.
 */
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
	public class TunerRaceViewModel : TunerRaceViewModelBase
	{
		/// <summary>
		/// Constructor implementation.
		/// </summary>
		public TunerRaceViewModel(IEventAggregator aggregator) : base(aggregator)
		{
		}
	}
}

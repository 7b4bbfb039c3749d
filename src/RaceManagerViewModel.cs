/*
 * Concrete race-manager view model that adds no members and only hands the event aggregator to its
 * generated base.
 */
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
	public class RaceManagerViewModel : RaceManagerViewModelBase
	{
		/// <summary>
		/// Constructor implementation.
		/// </summary>
		public RaceManagerViewModel(IEventAggregator aggregator) : base(aggregator)
		{
		}
	}
}

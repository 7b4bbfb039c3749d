/*
 * Concrete back-button view model that adds nothing to its generated base and only passes the
 * event aggregator through.
 */
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.IOC;
using uFrame.Kernel;
using UnityEngine;
namespace Draterex
{
	public class BackButtonViewModel : BackButtonViewModelBase
	{
		/// <summary>
		/// Constructor implementation.
		/// </summary>
		public BackButtonViewModel(IEventAggregator aggregator) : base(aggregator)
		{
		}
	}
}

/*
 * Concrete audio settings view model; all members come from AudioSettingsViewModelBase.
 */
using uFrame.Attributes;
using uFrame.ECS;
using uFrame.Kernel;
using uFrame.MVVM;

namespace Draterex
{	
	public class AudioSettingsViewModel : AudioSettingsViewModelBase
	{
		public AudioSettingsViewModel(IEventAggregator aggregator) : base(aggregator) {
		}
	}
}

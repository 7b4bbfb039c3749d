/*
 * Concrete setting view model; all members come from SettingViewModelBase.
 */
using uFrame.Attributes;
using uFrame.ECS;
using uFrame.Kernel;
using uFrame.MVVM;

namespace Draterex
{	
	public class SettingViewModel : SettingViewModelBase
	{
		public SettingViewModel(IEventAggregator aggregator) : base(aggregator) {
		}
	}
}

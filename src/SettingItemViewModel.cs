using uFrame.Attributes;
using uFrame.ECS;
using uFrame.Kernel;
using uFrame.MVVM;

namespace Draterex
{	
	/// <summary>
	/// One settings item shown by a SettingItemView; its SettingType decides which value is live.
	/// </summary>
	public class SettingItemViewModel : SettingItemViewModelBase
	{
		public SettingItemViewModel(IEventAggregator aggregator) : base(aggregator) {
		}
	}
}

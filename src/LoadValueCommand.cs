using uFrame.MVVM;

namespace Draterex
{
	/// <summary>
	/// Carries no data. Its handler passes only the sender, cast to SettingItemViewModel.
	/// </summary>
	public class LoadValueCommand : ViewModelCommand
	{
	}
}

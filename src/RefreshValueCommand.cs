using uFrame.MVVM;

namespace Draterex
{
	/// <summary>
	/// Carries no data. Its handler passes only the sender, cast to SettingViewModel.
	/// </summary>
	public class RefreshValueCommand : ViewModelCommand
	{
	}
}

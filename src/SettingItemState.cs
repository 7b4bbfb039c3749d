namespace Draterex
{
	/// <summary>
	/// Where a setting item is in its load: not loaded yet, or loaded.
	/// </summary>
	public enum SettingItemState
	{
		NotLoaded,
		Loaded
	}
}

namespace Draterex
{
	/// <summary>
	/// Which value of a setting is live. The names are the "type" strings of the "Settings" data
	/// (read with Enum.Parse), and the order is stored as an int when a setting is serialized.
	/// </summary>
	public enum SettingType
	{
		Number,
		String,
		Bool
	}
}

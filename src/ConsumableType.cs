namespace Draterex
{
	/// <summary>
	/// How a consumable is used up. Saved as an int; loaded consumables are never given a type, so
	/// they hold the first member, Apply, and expire after one activation.
	/// </summary>
	public enum ConsumableType
	{
		Apply
	}
}

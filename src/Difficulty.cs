namespace Draterex
{
	/// <summary>
	/// A race's difficulty. Saved as an int, shown through ToString, and RaceView picks its colour
	/// by the int value, so the order of the members is the meaning of those numbers.
	/// </summary>
	public enum Difficulty
	{
		Easy,
		Medium,
		Hard
	}
}

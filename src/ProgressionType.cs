namespace Draterex
{
	/// <summary>
	/// How a stat's cost grows from level to level. Stored as the int "progression" of the
	/// "Progressives" data, so the order of the members is the meaning of those numbers.
	/// </summary>
	public enum ProgressionType
	{
		Geom,
		Add,
		Log
	}
}

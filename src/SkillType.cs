namespace Draterex
{
	/// <summary>
	/// The race skills. The names reach analytics through ToString, and Reset is fired when the
	/// countdown ends.
	/// </summary>
	public enum SkillType
	{
		Boost,
		Overtake,
		Slow,
		Reset
	}
}

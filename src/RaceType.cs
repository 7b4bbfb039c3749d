namespace Draterex
{
	/// <summary>
	/// A race's kind. Saved as an int; a Tuner race is a TunerRaceViewModel whose tuner stats set
	/// the opponents' levels.
	/// </summary>
	public enum RaceType
	{
		Normal,
		Tuner
	}
}

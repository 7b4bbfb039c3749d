namespace Draterex
{
	/// <summary>
	/// How a StatEvent's value is merged into the stat: Increment adds Value, ReplaceLower keeps the
	/// larger, ReplaceHigher keeps the smaller, Event counts one per event.
	/// </summary>
	public enum StatEventType
	{
		Increment,
		ReplaceLower,
		ReplaceHigher,
		Event
	}
}

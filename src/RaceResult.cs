namespace Draterex
{
	/// <summary>
	/// One line of a race's results, held in TMRCore.Results in finishing order.
	/// </summary>
	public class RaceResult
	{
		public string DriverName;

		public float RaceTime;

		public int Position;

		public bool IsPlayer;
	}
}

namespace Draterex
{
	/// <summary>
	/// The kind of value a StatEvent carries. Declared in Draterex so that it wins over
	/// System.ValueType in files that import System.
	/// </summary>
	public enum ValueType
	{
		Int,
		Float,
		Bool
	}
}

namespace Quest.Schema.Common.Interfaces.Declarations
{
	/// <summary>
	/// Condition on the divisor of a source (such as a server version) under which a declaration
	/// applies; a platform module supplies the concrete conditions.
	/// </summary>
	public abstract class Condition<TDvsr>
		where TDvsr : Divisor
	{
	}
}

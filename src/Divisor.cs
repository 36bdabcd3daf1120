namespace Quest.Schema.Common.Interfaces
{
	/// <summary>
	/// What the declarations of a platform are divided by for one source (such as its server
	/// version); the platform's SchemaService reads it from a connection or a snapshot.
	/// </summary>
	public abstract class Divisor
	{
	}
}

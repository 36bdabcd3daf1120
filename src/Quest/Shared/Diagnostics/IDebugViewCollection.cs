namespace Quest.Shared.Diagnostics
{
	/// <summary>
	/// Debugger view of a collection.
	/// </summary>
	public interface IDebugViewCollection
	{
	}
}

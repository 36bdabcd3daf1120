namespace Quest.Shared
{
	/// <summary>
	/// Base class of the services registered per platform in <see cref="GlobalServices"/>.
	/// </summary>
	public abstract class GlobalService
	{
	}
}

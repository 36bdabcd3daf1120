namespace Quest.Schema.Common.Interfaces.Model
{
	/// <summary>
	/// Models loaded from the sources of a <see cref="Sources.SourceInfoCollection"/>. A platform
	/// module derives it with its model type.
	/// </summary>
	public abstract class SourceModelCollection
	{
	}
}

namespace Quest.Schema.Common.Interfaces.Base
{
	/// <summary>
	/// An info entry that belongs to one platform's dictionary.
	/// </summary>
	public interface IPlatformInfo
	{
		Quest.Shared.ProviderPlatforms Platform { get; }
	}
}

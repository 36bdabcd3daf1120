namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Row of a pair model listing.
	/// </summary>
	public interface IPairItem
	{
	}
}

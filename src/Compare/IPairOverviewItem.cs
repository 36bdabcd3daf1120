namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Pair row as an overview counts it.
	/// </summary>
	public interface IPairOverviewItem
	{
	}
}

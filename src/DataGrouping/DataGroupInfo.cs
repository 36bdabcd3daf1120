using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.DataGrouping
{
	/// <summary>
	/// A way to group the rows of a data view. The built-in groupings have the negative indexes
	/// -1 to -3.
	/// </summary>
	public sealed class DataGroupInfo : NamedIndex<int>
	{
		/// <summary> Grouping by object type. </summary>
		public static readonly DataGroupInfo Type = new DataGroupInfo(-1, "Type");
		/// <summary> Grouping by compare status. </summary>
		public static readonly DataGroupInfo CompareStatus = new DataGroupInfo(-2, "CompareStatus");
		/// <summary> Grouping by synchronization status. </summary>
		public static readonly DataGroupInfo SyncStatus = new DataGroupInfo(-3, "SyncStatus");

		public DataGroupInfo(int index, string name)
			: base(index, name)
		{
		}
	}
}

using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Filters
{
	/// <summary>
	/// The filters of one filter set, by index.
	/// </summary>
	public sealed class TreeViewFilterInfoDictionary : InfoDictionaryBase<byte, TreeViewFilterInfo>
	{
		public TreeViewFilterInfoDictionary()
			: base("TreeViewFilters")
		{
		}
	}
}

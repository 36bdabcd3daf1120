using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Tree.Groups
{
	/// <summary>
	/// A group of items in the tree (see ItemsIndex.Group); a platform module declares its groups.
	/// </summary>
	public class GroupInfo : InfoBase<short, GroupInfo>
	{
		public GroupInfo(short index, InfoDictionaryBase<short, GroupInfo> dictionary, params string[] names)
			: base(index, dictionary, names)
		{
		}
	}
}

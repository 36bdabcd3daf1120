using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.Collection
{
	/// <summary>
	/// Object that holds property values and child holders, such as a schema object or the edit
	/// of an action on one.
	/// </summary>
	public interface IPropertyHolder
	{
		/// <summary>
		/// True for a stand-in that holds no real object.
		/// </summary>
		bool IsFake { get; }

		/// <summary>
		/// True when the object could not be read completely.
		/// </summary>
		bool IsBroken { get; }

		string Name { get; }

		IPropertyHolder Parent { get; }

		int ParentTypeIndex { get; }

		IPropertyCollection Properties { get; }

		/// <summary>
		/// Child holders; with filters, only those whose type index matches one of the type masks.
		/// </summary>
		IEnumerable<IPropertyHolder> GetChildren(params int[] filters);

		/// <summary>
		/// Levels of a property that refers to another object, as names.
		/// </summary>
		SearchLevels<string> ResolveLevels(SearchLevels levels);

		/// <summary>
		/// As ResolveLevels, with every type index masked to its strong type.
		/// </summary>
		SearchLevels<string> ResolveLevelsToStrong(SearchLevels levels);

		SearchLevels<string> GetSearchLevels();

		SearchLevels<string> GetStrongSearchLevels();
	}
}

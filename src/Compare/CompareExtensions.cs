/*
 * Lazily turns each selected pair-tree row into a PairItem, named by resolving the row's levels,
 * with status and type index taken from the row's content.
 */
using System.Collections.Generic;

using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;

namespace Quest.Schema.Common.Interfaces.Compare
{
	public static class CompareExtensions
	{
		public static IEnumerable<PairItem> ToPairItems(
			this IEnumerable<SyncObjects.SelectedRowObject<Model.Pair.PairModelTreeViewNodeContent>> objects,
			NameResolverInfo nameResolver)
		{
			foreach (var row in objects)
			{
				yield return new PairItem(nameResolver.Resolve(row.Levels), row.Content.Status,
					row.Content.TypeIndex, row.Content);
			}
		}
	}
}

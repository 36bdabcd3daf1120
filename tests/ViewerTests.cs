/*
 * xUnit tests for template edit nodes and tree view filters, run against a small in-memory edit
 * set. The tests fill a TemplateEditNode from a TemplateItem, edit it, and generate a TemplateItem
 * back, checking which indexes survive and when Changed is raised. The Index and Describe helpers
 * build ItemsIndex trees and render them as strings, so the assertions can compare whole trees at
 * once. Static fields initialize in textual order, so Groups must come before the GroupInfo fields
 * and Set before Table and Column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Interfaces.Viewer.Template.Filters;
using Quest.Shared.Dictionary;
using Xunit;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class ViewerTests
	{
		static readonly InfoDictionaryBase<short, GroupInfo> Groups = new InfoDictionaryBase<short, GroupInfo>("View groups");
		static readonly GroupInfo Columns = new GroupInfo(1, Groups, "Columns");
		static readonly GroupInfo Keys = new GroupInfo(2, Groups, "Keys");
		static readonly GroupInfo Properties = new GroupInfo(4, Groups, "Properties");

		/// <summary>
		/// Tables (10) show columns (11, 12) and keys (21) and have two extra loads; columns (11)
		/// show properties (41). Type 12 has no edit type in the set.
		/// </summary>
		static readonly EditSet Set = new EditSet();
		static readonly EditType Table = Set.Add(10, new[] { new ViewSupportedGroup(Columns, new[] { 11, 12 }), new ViewSupportedGroup(Keys, new[] { 21 }) },
			new ViewSupportedLoad(1, "Statistics"), new ViewSupportedLoad(2, "Permissions"));
		static readonly EditType Column = Set.Add(11, new[] { new ViewSupportedGroup(Properties, new[] { 41 }) });

		sealed class EditType : IViewEditType
		{
			public int Index { get; set; }
			public IList<ViewSupportedLoad> CustomLoads { get; set; }
			/// <summary>
			/// Get-only; EditSet.Add fills it after construction.
			/// </summary>
			public ViewSupportedGroupList SupportedGroups { get; } = new ViewSupportedGroupList();
			public IViewEditTreeSet Set { get; set; }
		}

		sealed class EditSet : IViewEditTreeSet
		{
			/// <summary>
			/// Keyed by type index, so adding the same index twice throws. The lookup fails for
			/// type 12, which makes that type unresolvable.
			/// </summary>
			readonly Dictionary<int, IViewEditType> m_types = new Dictionary<int, IViewEditType>();

			/// <summary>
			/// Each type gets a back-reference to this set before it is registered, so a type can
			/// reach its siblings.
			/// </summary>
			public EditType Add(int index, ViewSupportedGroup[] groups, params ViewSupportedLoad[] loads)
			{
				var type = new EditType { Index = index, CustomLoads = loads, Set = this };
				foreach (ViewSupportedGroup group in groups)
					type.SupportedGroups.Add(group);
				m_types.Add(index, type);
				return type;
			}

			public ICollection<IViewEditType> ViewTypes => m_types.Values;
			public bool TryGetViewEditType(int index, out IViewEditType type) => m_types.TryGetValue(index, out type);
		}

		/// <summary>
		/// Adds no members, so the filter test sees only what TreeViewFilters registers itself.
		/// </summary>
		sealed class Filters : TreeViewFilters { }

		/// <summary>
		/// Builds an ItemsIndex keyed by the group's Index, adding the type indexes in the given
		/// order. For example, Index(Columns, new[] { 11, 12 }) describes as "1:11,12".
		/// </summary>
		static ItemsIndex Index(GroupInfo group, int[] types, params ItemsIndex[] subItems)
		{
			var index = new ItemsIndex(group.Index) { SubItemIndexes = subItems };
			Array.ForEach(types, index.AddTypeIndex);
			return index;
		}

		/// <summary>
		/// Recursive: each index renders as "group:types" with sub-indexes in brackets, separated
		/// by spaces. An index with no types renders as "2:", and nesting renders as "1:11[4:41]".
		/// </summary>
		static string Describe(IEnumerable<ItemsIndex> indexes)
		{
			return string.Join(" ", indexes.Select(i => i.Group + ":" + string.Join(",", i.TypeIndexes)
				+ (i.HasSubItemIndexes ? "[" + Describe(i.SubItemIndexes) + "]" : "")));
		}

		[Fact]
		public void TemplateEditNode_FillsFromItemAndGeneratesItBack()
		{
			var item = new TemplateItem(10);
			item.ItemsIndexes = new List<ItemsIndex> { Index(Columns, new[] { 11, 12 }) };
			item.CustomLoads = new List<int> { 2 };
			item.Sorting = new SortDescription { Direction = SortDirections.Descending };
			// A folder with an empty type list checks that an index with no types survives the
			// round trip.
			item.AddFolder("Constraints").ItemsIndexes = new List<ItemsIndex> { Index(Keys, new int[0]) };

			var node = new TemplateEditNode(Table);
			node.Fill(item);
			TemplateItem generated = node.GenerateTemplateItem();

			Assert.Equal(10, generated.TypeIndex);
			Assert.Equal("1:11,12", Describe(generated.ItemsIndexes));
			Assert.Equal(new[] { 2 }, generated.CustomLoads);
			Assert.Equal(SortDirections.Descending, generated.Sorting.Direction);
			TemplateFolder folder = Assert.Single(generated.Folders);
			Assert.Equal("Constraints", folder.Name);
			Assert.Equal("2:", Describe(folder.ItemsIndexes));
			// The folder was given no sorting, so none should appear after generation.
			Assert.False(folder.HasSorting);
		}

		[Fact]
		public void Fill_KeepsSupportedIndexesAndSubItemsOfFirstResolvableType()
		{
			var item = new TemplateItem(10);
			item.ItemsIndexes = new List<ItemsIndex>
			{
				Index(Properties, new[] { 41 }),
				Index(Columns, new[] { 13, 11 }),
				Index(Columns, new[] { 12, 11 }, Index(Properties, new[] { 41 })),
				Index(Columns, new[] { 11, 12 }, Index(Properties, new[] { 41, 42 }), Index(Keys, new[] { 21 })),
				Index(Keys, new int[0]),
			};
			// The top-level Properties entry is not a group that Table supports, and type 12 has
			// no edit type in Set.
			var node = new TemplateEditNode(Table);
			node.Fill(item);
			// Each edit node holds a single Index. The Keys entry with no types becomes index 0
			// here and generates back as "2:" with no types.
			Assert.Equal(new[] { "1:11", "1:11", "2:0" }, node.Indexes.Select(i => i.Group + ":" + i.Index));
			Assert.Equal("1:11[4:41] 1:11 2:", Describe(node.GenerateTemplateItem().ItemsIndexes));
		}

		[Fact]
		public void Edits_RaiseChangedOnTheNode()
		{
			var node = new TemplateEditNode(Table);
			int changes = 0;
			node.Changed += (s, e) => changes++;
			// Asserts that each edit raises Changed exactly once.
			Action<Action> raises = edit => { int before = changes; edit(); Assert.Equal(before + 1, changes); };
			var index = new ItemsIndexEdit(Columns, 11);
			var subIndex = new ItemsIndexEdit(Properties, 41);
			raises(() => node.Indexes.Add(index));
			raises(() => index.Index = 12);
			raises(() => index.SubItemIndexes.Add(subIndex));
			raises(() => subIndex.Index = 42);
			raises(() => node.CustomLoads[0].Selected = true);
			raises(() => node.Sorting.Direction = SortDirections.Ascending);
			raises(() => node.UseCustomSorting = true);
			TemplateEditNode folder = null;
			raises(() => folder = node.AddFolder("Constraints"));
			raises(() => folder.FolderName = "Keys");
			// Repeating a value that is already set raises nothing, so the count stays at 9.
			node.UseCustomSorting = true;
			Assert.Equal(9, changes);
			node.Indexes.Add(new ItemsIndexEdit(Columns, 11));
			// A Columns entry with index 0 is left out of the generated indexes below.
			node.Indexes.Add(new ItemsIndexEdit(Columns, 0));

			TemplateItem generated = node.GenerateTemplateItem();
			Assert.Equal("1:12[4:42] 1:11", Describe(generated.ItemsIndexes));
			// Loads[0] is "Statistics", whose load index is 1.
			Assert.Equal(new[] { 1 }, generated.CustomLoads);
			// The generated item shares the node's SortDescription instance rather than a copy.
			Assert.Same(node.Sorting, generated.Sorting);

			SortDescription oldSorting = node.Sorting;
			// Refilling replaces Sorting, so edits to the old instance no longer raise Changed,
			// and custom sorting resets to off.
			node.Fill(new TemplateItem(10));
			changes = 0;
			oldSorting.Direction = SortDirections.Descending;
			Assert.Equal(0, changes);
			Assert.False(node.UseCustomSorting);
			raises(() => node.Sorting.Direction = SortDirections.Descending);
			// The new Sorting still raises Changed, but with UseCustomSorting off the generated
			// item has no sorting.
			Assert.Null(node.GenerateTemplateItem().Sorting);
		}

		[Fact]
		public void FoldersAndItems_KeepTheirPlaceAndRules()
		{
			var node = new TemplateEditNode(Table);
			Assert.True(node.IsEmpty);
			// The root node is not a folder, so renaming it throws.
			Assert.Throws<ApplicationException>(() => node.FolderName = "Columns");
			TemplateEditNode folder = node.AddFolder("Constraints");
			folder.FolderName = null;
			Assert.Equal("", folder.FolderName);
			Assert.Equal(0, folder.Index);
			// Folders cannot be added as items, and a folder cannot generate a template item.
			Assert.Throws<ArgumentException>(() => node.AddItem(folder));
			Assert.Throws<ArgumentNullException>(() => folder.GenerateTemplateItem());

			int changes = 0;
			node.Changed += (s, e) => changes++;
			TemplateEditNode child = node.AddItem(new TemplateEditNode(Column));
			// Unlike AddFolder in the previous test, AddItem raises no Changed.
			Assert.Equal(0, changes);
			Assert.True(node.HasSubTemplateItems);
			Assert.Equal(new[] { child }, node.GetItems());
			Assert.Equal(new[] { folder }, node.GetFolders());
			Assert.False(node.IsEmpty);
		}

		[Fact]
		public void TreeViewFilters_RegisterTypeCompareAndSyncFiltersBuildingItemsFromSet()
		{
			var filters = new Filters();
			Assert.Equal(new[] { "1:TypeFilter", "2:CompareStatusFilter", "3:SyncStatusFilter" }, filters.Dictionary.Select(f => f.Index + ":" + f.Name));
			Assert.Same(filters.SyncStatusFilter, filters.Dictionary[3]);
			// Only 10 and 11 are listed because type 12 has no edit type in Set.
			Assert.Equal(new[] { 10, 11 }, filters.TypeFilter.GetItems(Set));
			Assert.Equal(new[] { CompareStatuses.Normal, CompareStatuses.DifferenceExists, CompareStatuses.DependencyDifferenceExists,
				CompareStatuses.Resolved, CompareStatuses.Undefined, CompareStatuses.ShouldBeNeitherSynchronized }, filters.CompareStatusFilter.GetItems(Set));
			Assert.Equal(new[] { SyncStatuses.Synchronized, SyncStatuses.NotSynchronized }, filters.SyncStatusFilter.GetItems(Set));
		}
	}
}

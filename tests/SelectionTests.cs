/*
 * Tests the selection of schema objects keyed by search paths: a keyed collection of selected
 * objects, a controller that raises change events, and an overview that counts objects per strong
 * type. Every path comes from P, so two calls with the same name and type give equal keys. Lookups
 * therefore use fresh paths rather than the stored instances. Collections are also round-tripped
 * through the binary formatter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Serialization;
using Xunit;
using static Quest.Schema.Common.Interfaces.Tests.Serialized;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class SelectionTests
	{
		/// <summary>
		/// Leaf type codes. The tests expect TableSub to fold into Table as its strong type:
		/// GetOverview counts it under Table and ToStrong rewrites it. View stays a type of its
		/// own.
		/// </summary>
		const int Table = 0xC000;
		const int TableSub = 0xC123;
		const int View = 0x10000;

		/// <summary>
		/// Builds a two-level path: a fixed "db" level of type 0x4000, then the named leaf with the
		/// given type, which defaults to Table.
		/// </summary>
		static SearchLevels<string> P(string name, int type = Table)
		{
			return new SearchLevels<string>(1, new SearchLevel<string>("db", 0x4000), new SearchLevel<string>(name, type));
		}

		/// <summary>
		/// Builds a collection already holding the given items, passing their count along with
		/// them.
		/// </summary>
		static SelectedObjectCollection Collection(params SelectedObject[] items)
		{
			return new SelectedObjectCollection(items.Length, items);
		}

		#region SelectedObjectCollection

		[Fact]
		public void Collection_SelectsFindsRemovesAndRoundTrips()
		{
			var collection = new SelectedObjectCollection();
			SelectedObject a = collection.AddManual(P("a"), Table);
			// Added unchecked, so the round trip below can show that the Checked flag survives
			// serialization.
			collection.Add(new SelectedObject(P("v", View), SelectTypes.ByDepend, View, false));

			Assert.Equal(2, collection.Count);
			Assert.True(collection.Contains(P("a")));
			SelectedObject found;
			Assert.True(collection.TryGetValue(P("a"), out found));
			Assert.Same(a, found);
			Assert.Equal(SelectTypes.Manually, found.SelectType);

			// The copy must match item for item, with select types included.
			SelectedObjectCollection copy = RoundTrip(collection);
			Assert.True(copy.EqualsByItems(collection, true));
			Assert.True(copy.TryGetValue(P("v", View), out found));
			Assert.False(found.Checked);

			// Remove hands back the removed instance. A second removal of the same path gives null
			// rather than throwing.
			Assert.Same(a, collection.Remove(P("a")));
			Assert.Null(collection.Remove(P("a")));
			Assert.False(collection.Contains(P("a")));
			Assert.Equal(new[] { P("v", View) }, collection.Select(o => o.Levels));
			// A null collection never counts as equal.
			Assert.False(collection.EqualsByItems(null, false));
		}

		/// <summary>
		/// Re-adding a path with the same select type is refused: Add returns null and the old
		/// object stays. A different select type, in either direction, replaces the old object and
		/// returns the new one.
		/// </summary>
		[Theory]
		[InlineData(SelectTypes.Manually, SelectTypes.Manually, false)]
		[InlineData(SelectTypes.ByDepend, SelectTypes.Manually, true)]
		[InlineData(SelectTypes.Manually, SelectTypes.ByDepend, true)]
		public void Add_SameSelectTypeIsRejectedAnotherReplaces(SelectTypes first, SelectTypes second, bool replaced)
		{
			var collection = new SelectedObjectCollection();
			SelectedObject old = collection.Add(new SelectedObject(P("a"), first));
			var item = new SelectedObject(P("a"), second);

			SelectedObject result = collection.Add(item);

			Assert.Same(replaced ? item : null, result);
			SelectedObject kept = replaced ? item : old;
			SelectedObject found;
			Assert.True(collection.TryGetValue(P("a"), out found));
			Assert.Same(kept, found);
			// Replacement must not leave two entries under one path.
			Assert.Same(kept, Assert.Single(collection));
		}

		[Fact]
		public void GetOverview_CountsStrongTypesOfNonEmptyLists()
		{
			SelectedObjectCollection collection = Collection(new SelectedObject(P("a")), new SelectedObject(P("s", TableSub)),
				new SelectedObject(P("v", View)), new SelectedObject(P("x", 0x14000)));
			// The removed 0x14000 object must not show up in the counts below.
			collection.Remove(P("x", 0x14000));

			SelectedObjectCollectionOverview all = collection.GetOverview();
			// With no available types, every strong type lands in CurrentViewOverview: a and s
			// both count under Table (2), and v counts under View (1).
			Assert.Equal(new Dictionary<int, int> { { Table, 2 }, { View, 1 } }, all.CurrentViewOverview);
			Assert.Empty(all.OtherOverview);

			// With Table available, Table's 2 stay current and View's 1 moves to OtherOverview.
			SelectedObjectCollectionOverview some = collection.GetOverview(new[] { Table });
			Assert.Equal(new Dictionary<int, int> { { Table, 2 } }, some.CurrentViewOverview);
			Assert.Equal(new Dictionary<int, int> { { View, 1 } }, some.OtherOverview);
		}

		[Fact]
		public void Split_ResultsHoldTheirObjects()
		{
			SelectedObjectCollection collection = Collection(new SelectedObject(P("a")), new SelectedObject(P("s", TableSub)),
				new SelectedObject(P("v", View)));
			SelectedObjectCollection current, other;

			// A sub-type of the available types selects its strong type.
			collection.Split(new[] { Table | 5 }, out current, out other);

			// current holds a and s, while v goes to other.
			Assert.Equal(2, current.Count);
			Assert.True(current.Contains(P("s", TableSub)));
			Assert.False(current.Contains(P("v", View)));
			SelectedObject found;
			Assert.True(other.TryGetValue(P("v", View), out found));
			Assert.True(RoundTrip(current).EqualsByItems(current, true));
			// Removing from current leaves the source collection at 3, so the split results are
			// separate collections.
			Assert.NotNull(current.Remove(P("a")));
			Assert.Equal(1, current.Count);
			Assert.Equal(3, collection.Count);

			// A null type list puts everything into current and leaves other empty.
			collection.Split(null, out current, out other);
			Assert.True(current.EqualsByItems(collection, true));
			Assert.True(other.IsEmpty);
		}

		[Fact]
		public void Clone_UpdataCheckAndRemoveLeaveOriginal()
		{
			SelectedObjectCollection original = Collection(new SelectedObject(P("a")), new SelectedObject(P("b"), SelectTypes.ByDepend));
			SelectedObjectCollection clone = original.Clone();
			Assert.True(clone.EqualsByItems(original, true));

			// Equality ignores Checked, so an unchecked equal object marks its path as checked.
			clone.UpdataCheck(new List<SelectedObject> { new SelectedObject(P("a"), SelectTypes.Manually, Table, false) });

			SelectedObject a, b;
			Assert.True(clone.TryGetValue(P("a"), out a) && a.Checked);
			Assert.True(clone.TryGetValue(P("b"), out b) && !b.Checked);
			// The original's objects stay checked, so UpdataCheck on the clone does not reach
			// them.
			Assert.All(original, o => Assert.True(o.Checked));
			// Only the listed path "a" ends up checked; b, which is absent from the list, is
			// unchecked.
			Assert.All(clone, o => Assert.Equal(o.Levels.LastLevel.Index == "a", o.Checked));

			// Removing from the clone leaves the original's count at 2.
			clone.Remove(P("a"));
			Assert.True(original.Contains(P("a")));
			Assert.Equal(2, original.Count);
		}

		[Fact]
		public void ToStrong_KeepsSelectTypeAndDropsSubTypes()
		{
			// A ByDepend, unchecked TableSub object is used, so the test can show which parts
			// ToStrong keeps.
			SelectedObjectCollection collection = Collection(new SelectedObject(P("s", TableSub), SelectTypes.ByDepend, TableSub, false));

			SelectedObject strong = Assert.Single(collection.ToStrong());

			Assert.Equal(P("s", Table), strong.Levels);
			Assert.Equal(SelectTypes.ByDepend, strong.SelectType);
			Assert.Equal(Table, strong.TypeIndex);
		}

		/// <summary>
		/// Rows: same path and type gives equal; ByDepend differs only when select types are
		/// checked; a different leaf name is never equal.
		/// </summary>
		[Theory]
		[InlineData("a", SelectTypes.Manually, true, true)]
		[InlineData("a", SelectTypes.ByDepend, true, false)]
		[InlineData("a", SelectTypes.ByDepend, false, true)]
		[InlineData("b", SelectTypes.Manually, false, false)]
		public void EqualsByItems_ComparesPathsAndOptionallySelectTypes(string name, SelectTypes selectType, bool checkSelectType, bool expected)
		{
			SelectedObjectCollection one = Collection(new SelectedObject(P("a")), new SelectedObject(P("v", View)));
			SelectedObjectCollection other = Collection(new SelectedObject(P(name), selectType), new SelectedObject(P("v", View)));

			Assert.Equal(expected, one.EqualsByItems(other, checkSelectType));
			// Collections of different sizes are unequal even when select types are ignored.
			Assert.False(one.EqualsByItems(Collection(new SelectedObject(P("a"))), false));
		}

		#endregion

		#region SelectedObjectController

		/// <summary>
		/// Records controller events and checks their pairing. Each ListChanged must be a Reset.
		/// Each CollectionChanged must follow exactly one Reset, so Resets is always one ahead of
		/// Changes when a change arrives.
		/// </summary>
		sealed class Recorder
		{
			public readonly List<SelectedObjectCollectionChangedEventArgs> Changes = new List<SelectedObjectCollectionChangedEventArgs>();
			public int Resets;

			public Recorder(SelectedObjectController controller)
			{
				controller.ListChanged += (s, e) => { Assert.Equal(ListChangedType.Reset, e.ListChangedType); Resets++; };
				controller.CollectionChanged += (s, e) => { Assert.Equal(Resets, Changes.Count + 1); Changes.Add(e); };
			}

			/// <summary>
			/// Compares the recorded change types and object arrays with the expected ones, then
			/// clears them. Calling it with no arguments asserts that nothing fired. A null object
			/// array stands for a whole clear.
			/// </summary>
			public void Expect(params (SelectedObjectControllerChangeType Type, SelectedObject[] Objects)[] expected)
			{
				Assert.Equal(expected.Length, Resets);
				Assert.Equal(expected.Select(c => c.Type), Changes.Select(c => c.Type));
				Assert.Equal(expected.Select(c => c.Objects), Changes.Select(c => c.Objects == null ? null : c.Objects.ToArray()));
				Resets = 0;
				Changes.Clear();
			}
		}

		[Fact]
		public void Controller_SelectClearReportChangedObjectsOnly()
		{
			var controller = new SelectedObjectController();
			var events = new Recorder(controller);
			var a = new SelectedObject(P("a"));
			var b = new SelectedObject(P("b"));

			controller.SelectItems("grid", a, b);
			Assert.Equal("grid", events.Changes[0].Initiator);
			events.Expect((SelectedObjectControllerChangeType.Select, new[] { a, b }));

			// Selecting a path that is already selected, and clearing one that is absent, must
			// both stay silent.
			controller.SelectItems("grid", new SelectedObject(P("a")));
			controller.ClearItems("grid", P("x"));
			events.Expect();

			// Only a, the path actually removed, is reported, as the stored instance.
			controller.ClearItems("grid", P("x"), P("a"));
			events.Expect((SelectedObjectControllerChangeType.Clear, new[] { a }));

			controller.Clear();
			Assert.True(controller.IsEmpty);
			// Clearing everything reports null objects instead of a list.
			events.Expect((SelectedObjectControllerChangeType.Clear, (SelectedObject[])null));
		}

		[Fact]
		public void SyncObjects_KeepsListedPathsAndReportsDropped()
		{
			var controller = new SelectedObjectController();
			var a = new SelectedObject(P("a"));
			var b = new SelectedObject(P("b"));
			controller.SelectItems(null, a, b);
			var events = new Recorder(controller);

			controller.SyncObjects(new ISearchLevelsDecorator<string>[] { new SelectedObject(P("a")), new SelectedObject(P("c")) });
			// The kept a is reported as a Select with its stored instance, followed by a Clear for
			// b. The unselected c is not added.
			events.Expect((SelectedObjectControllerChangeType.Select, new[] { a }), (SelectedObjectControllerChangeType.Clear, new[] { b }));
			Assert.Same(a, Assert.Single(controller));

			controller.SyncObjects(new ISearchLevelsDecorator<string>[] { a });
			// Syncing to exactly the current set raises nothing.
			events.Expect();

			// A null list clears everything, reported with null objects.
			controller.SyncObjects((IEnumerable<ISearchLevelsDecorator<string>>)null);
			events.Expect((SelectedObjectControllerChangeType.Clear, (SelectedObject[])null));
		}

		[Fact]
		public void SyncObjects_NormalizerDropsReplacesOrKeeps()
		{
			var controller = new SelectedObjectController();
			var a = new SelectedObject(P("a"));
			var b = new SelectedObject(P("b"), SelectTypes.ByDepend);
			controller.SelectItems(null, a, b);
			var events = new Recorder(controller);

			// The normalizer drops "a" by returning null and maps every other path to b2.
			controller.SyncObjects(levels => levels.LastLevel.Index == "a" ? null : P("b2"));

			var b2 = new SelectedObject(P("b2"), SelectTypes.ByDepend);
			// The replacement is reported as a Select of b2, with b's ByDepend type, before the
			// Clear of a.
			events.Expect((SelectedObjectControllerChangeType.Select, new[] { b2 }), (SelectedObjectControllerChangeType.Clear, new[] { a }));
			Assert.Equal(new[] { b2 }, controller);

			// Mapping each path to itself changes nothing, so no event fires.
			controller.SyncObjects(levels => levels);
			events.Expect();
			Assert.Throws<ArgumentNullException>(() => controller.SyncObjects((Func<SearchLevels<string>, SearchLevels<string>>)null));
		}

		#endregion

		#region SelectedObjectCollectionOverview

		[Fact]
		public void Overview_FillAddAndRemoveCounts()
		{
			var overview = new SelectedObjectCollectionOverview();
			overview.FillOverview(new[] { new SelectedObject(P("a")), new SelectedObject(P("s", TableSub)), new SelectedObject(P("v", View)) },
				new[] { Table });
			Assert.Equal(new Dictionary<int, int> { { Table, 2 } }, overview.CurrentViewOverview);
			Assert.Equal(new Dictionary<int, int> { { View, 1 } }, overview.OtherOverview);

			// AddToCurrent counts by strong type: TableSub adds 1 to Table and View adds 1.
			// Removing b takes Table back to 2.
			overview.AddToCurrent(P("s", TableSub));
			overview.AddToCurrent(P("v", View));
			overview.RemoveToCurrent(P("b"));
			Assert.Equal(new Dictionary<int, int> { { Table, 2 }, { View, 1 } }, overview.CurrentViewOverview);

			// A count that reaches zero removes its key.
			overview.RemoveToCurrent(P("v", View));
			Assert.Equal(new Dictionary<int, int> { { Table, 2 } }, overview.CurrentViewOverview);
			// Removing a type no longer counted throws. OtherOverview is left untouched by the
			// changes to current.
			Assert.Throws<ApplicationException>(() => overview.RemoveToCurrent(P("v", View)));
			Assert.Equal(new Dictionary<int, int> { { View, 1 } }, overview.OtherOverview);
		}

		#endregion
	}
}

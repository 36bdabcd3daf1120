/*
 * Tests the compare records and the granular-load search object, each built from the P and Named
 * path helpers. Where a wire format is involved, values go through RoundTrip from Serialized, and
 * the tests assert on the copy that comes back. TypeNames and NameGenerator are handed to
 * GetMessage and ToPairItems so the texts they build can be checked as literal strings.
 */
using System;
using System.IO;
using System.Linq;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Utils;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;
using Quest.Shared;
using Quest.Shared.Dictionary;
using Quest.Shared.Localization;
using Quest.Shared.Serialization;
using Xunit;
using static Quest.Schema.Common.Interfaces.Tests.Serialized;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class CompareTests
	{
		/// <summary>
		/// Three-level path whose first level has a null name, so expected texts such as "dbo.T"
		/// below depend on that level adding nothing; every call returns a new instance.
		/// </summary>
		static SearchLevels<string> P(string name)
		{
			return new SearchLevels<string>(1, new SearchLevel<string>(null, 0x4000), new SearchLevel<string>("dbo", 0x8001), new SearchLevel<string>(name, 0xC000));
		}

		/// <summary>
		/// Two-level path used only where equality matters, so the named first level never shows up
		/// in any checked text.
		/// </summary>
		static SearchLevels<string> Named(string name)
		{
			return new SearchLevels<string>(1, new SearchLevel<string>("db", 0x4000), new SearchLevel<string>(name, 0xC000));
		}

		/// <summary>
		/// Only 0xC000 maps to "Table"; any other type index would print "Unknown" and break the
		/// literal messages expected below.
		/// </summary>
		sealed class TypeNames : Localizer<int, string>
		{
			public override string Localize(int value)
			{
				return value == 0xC000 ? "Table" : "Unknown";
			}
		}

		/// <summary>
		/// The context constructor only needs a non-null helper here; the tests call no member on
		/// it.
		/// </summary>
		sealed class Helper : ICompareHelper
		{
		}

		#region Compare records

		[Fact]
		public void ComparedObject_RoundTripsAndDescribesItself()
		{
			var compared = new ComparedObject(CompareStatuses.Added, 0xC000, P("T"));

			// The assertions below are made on the copy, so they check that status, type index and
			// path all survive serialization.
			ComparedObject copy = RoundTrip(compared);

			Assert.Equal(CompareStatuses.Added, copy.Status);
			Assert.Equal(0xC000, copy.TypeIndex);
			// P builds a new path on each call, so this is value equality, not reference equality.
			Assert.Equal(P("T"), copy.Obj);
			// Levels without a name are left out of the generated name.
			Assert.Equal("Added:Table dbo.T", copy.GetMessage(new TypeNames(), new NameGenerator()));
		}

		[Fact]
		public void ToPairItems_ResolvesNamesAndCarriesContent()
		{
			var content = new PairModelTreeViewNodeContent(CompareStatuses.NonEqual, 0xC000);
			// Resolver index 1 named "Full" uses NameGenerator.Get as its naming function, which
			// produces the expected "dbo.T".
			var resolver = new NameResolverInfo(1, "Full", new NameGenerator().Get);

			// Assert.Single checks that one selected row maps to exactly one PairItem.
			PairItem item = Assert.Single(new[] { new SelectedRowObject<PairModelTreeViewNodeContent>(P("T"), content) }.ToPairItems(resolver));

			Assert.Equal("dbo.T", item.Name);
			Assert.Equal(CompareStatuses.NonEqual, item.Status);
			Assert.Equal(0xC000, item.Type);
			// The node content is passed through by reference rather than copied.
			Assert.Same(content, item.Content);
		}

		[Fact]
		public void ObjectCompareMapping_FindsValuesByPropertyAndType()
		{
			var dictionary = new InfoDictionaryBase<int, PropertyInfo>("Properties");
			var size = new PropertyInfo<int>(1, "Size", dictionary, ProviderPlatforms.MSSQL, null);
			var name = new PropertyInfo<string>(2, "Name", dictionary, ProviderPlatforms.MSSQL, null);
			var mapping = new ObjectCompareMapping();
			mapping.Add(size, new PropertyValue<int>(8));

			IPropertyValue<int> value;
			Assert.True(mapping.TryGetMappingObject(size, out value));
			Assert.Equal(8, value.Value);
			// A missing property returns false and leaves the out value null rather than throwing.
			Assert.False(mapping.TryGetMappingObject(name, out value));
			Assert.Null(value);
			IPropertyValue<string> text;
			// Asking for a stored int value as a string throws instead of returning false, so the
			// type argument must match the stored value type.
			Assert.Throws<InvalidCastException>(() => mapping.TryGetMappingObject(size, out text));
			// Adding the same property twice throws, as Dictionary.Add does.
			Assert.Throws<ArgumentException>(() => mapping.Add(size, new PropertyValue<int>(4)));
			Assert.Equal(new[] { size }, mapping.Select(p => p.Key));
		}

		[Theory]
		[InlineData(-1, null)]
		[InlineData(0, "obj")]
		[InlineData(1, "helper")]
		[InlineData(2, "rules")]
		public void ObjectCompareContext_RequiresEveryPart(int nullPart, string paramName)
		{
			// nullPart picks which one argument is null, and -1 leaves all three set; for example
			// 1 nulls the helper and expects ParamName "helper".
			Func<ObjectCompareContext<string>> create = () => new ObjectCompareContext<string>(nullPart == 0 ? null : "T",
				nullPart == 1 ? null : new Helper(), nullPart == 2 ? null : ObjectCompareMapping.Empty);

			if (paramName == null)
				Assert.Same(ObjectCompareMapping.Empty, create().Rules);
			else
				Assert.Equal(paramName, Assert.Throws<ArgumentNullException>(() => create()).ParamName);
		}

		#endregion

		#region Granular snapshot loading

		[Fact]
		public void GranularLoadSearchObj_ClonesAndRoundTrips()
		{
			var obj = new GranularLoadSearchObj(Named("T"), new[] { NameTypes.Object, NameTypes.Owner });

			// The clone must be equal yet own its Types array and Levels, so changing one cannot
			// affect the other.
			GranularLoadSearchObj clone = obj.Clone();
			Assert.Equal(obj, clone);
			Assert.NotSame(obj.Types, clone.Types);
			Assert.NotSame(obj.Levels, clone.Levels);

			Assert.Equal(obj, RoundTrip(obj));
			// Null types makes a name search; the round trip must keep the null, so IsNameSearch
			// is still true afterwards.
			var byName = new GranularLoadSearchObj(Named("T"), null);
			Assert.Equal(byName, RoundTrip(byName));
			Assert.True(RoundTrip(byName).IsNameSearch);
		}

		[Theory]
		[InlineData("T", new[] { NameTypes.Object, NameTypes.Owner }, true)]
		[InlineData("T", new[] { NameTypes.Owner, NameTypes.Object }, false)]
		[InlineData("T", new[] { NameTypes.Object }, false)]
		[InlineData("T", null, false)]
		[InlineData("U", new[] { NameTypes.Object, NameTypes.Owner }, false)]
		public void GranularLoadSearchObj_EqualsByLevelsAndTypesInOrder(string name, NameTypes[] types, bool equal)
		{
			var one = new GranularLoadSearchObj(Named("T"), new[] { NameTypes.Object, NameTypes.Owner });
			var other = new GranularLoadSearchObj(Named(name), types);

			// Equality needs the same levels and the same types in the same order, so swapping
			// Object and Owner gives false; it is checked through both Equals overloads.
			Assert.Equal(equal, one.Equals(other));
			Assert.Equal(equal, other.Equals((object)one));
			if (equal)
				Assert.Equal(one.GetHashCode(), other.GetHashCode());
			// Two same-named objects with null types are equal; null against any array, such as {
			// Object }, is not.
			Assert.Equal(types == null, new GranularLoadSearchObj(Named(name), null).Equals(new GranularLoadSearchObj(Named(name), types)));
		}

		#endregion
	}
}

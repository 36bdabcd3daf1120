/*
 * Tests the shared schema building blocks: search-level paths and their strong-type comparison,
 * the checked-object collection and its version-1 reading, the line-aware script text buffer,
 * script locations, platform-info lookup while deserializing, set selectors, bit-mask helpers, the
 * MSSQL search-type registration overloads, the multi-number formatter and the large-dictionary
 * size constants. Serialization tests either use RoundTrip from Serialized or write into a
 * MemoryStream by hand and rewind it to position 0 before reading. Theories fed by Paths run the
 * same checks on string paths, int paths and SearchLink, so the three must behave alike.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Scripting;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Searching;
using Quest.Shared;
using Quest.Shared.Collections;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using Xunit;
using static Quest.Schema.Common.Interfaces.Tests.Serialized;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class FoundationTests
	{
		#region Search paths

		// Last type 0x8000C123 keeps only 0xC000 as strong type (sub-type and sign bits dropped).
		const int Sub = unchecked((int)0x8000C123);

		/// <summary>
		/// Each path has level types 0x4000, 0x8001 and Sub, so the strong-type results asserted
		/// below (0x8001 to 0x8000, Sub to 0xC000) hold for every kind.
		/// </summary>
		public static IEnumerable<object[]> Paths()
		{
			yield return new object[] { new SearchLevels<string>(1, new SearchLevel<string>("db", 0x4000), new SearchLevel<string>("dbo", 0x8001), new SearchLevel<string>("T", Sub)) };
			yield return new object[] { new SearchLevels<int>(1, new SearchLevel<int>(7, 0x4000), new SearchLevel<int>(8, 0x8001), new SearchLevel<int>(9, Sub)) };
			yield return new object[] { new SearchLink(1, new DirectLink(7, 0x4000), new DirectLink(8, 0x8001), new DirectLink(9, Sub)) };
		}

		/// <summary>
		/// Equals compares name and full type, while EqualsByStrongType compares name and strong
		/// type only; for example 0xC123 and 0xC001 differ, yet both reduce to 0xC000.
		/// </summary>
		[Theory]
		[InlineData("a", 0xC123, "a", 0xC123, true, true)]
		[InlineData("a", 0xC123, "a", 0xC001, false, true)]
		[InlineData("a", 0xC000, "a", Sub, false, true)]
		[InlineData("a", 0x4000, "a", 0x8000, false, false)]
		[InlineData("a", 0xC000, "b", 0xC000, false, false)]
		[InlineData(null, 0x4000, "a", 0x4000, false, false)]
		[InlineData(null, 0x4000, null, 0x4000, true, true)]
		public void SearchLevel_EqualsExactlyOrByStrongType(string a, int typeA, string b, int typeB, bool equal, bool strongEqual)
		{
			var one = new SearchLevel<string>(a, typeA);
			var other = new SearchLevel<string>(b, typeB);
			Assert.Equal(equal, one.Equals(other));
			if (equal)
				Assert.Equal(one.GetHashCode(), other.GetHashCode());
			Assert.Equal(strongEqual, one.EqualsByStrongType(other));
			// Comparing strong-typed copies must give the same answer as EqualsByStrongType, so
			// each copy keeps exactly the strong type.
			Assert.Equal(strongEqual, one.StrongTypeCopy().Equals(other.StrongTypeCopy()));
		}

		[Theory]
		[MemberData(nameof(Paths))]
		public void SearchPath_CopiesCompareByValueAndStrongType(SearchLevels path)
		{
			var clone = (SearchLevels)((ICloneable)path).Clone();
			Assert.NotSame(path, clone);
			Assert.Equal(path, clone);
			// Finding the clone in a HashSet shows that its hash code matches value equality.
			Assert.Contains(clone, new HashSet<SearchLevels> { path });

			// The strong copy keeps the concrete path type and differs from the original because
			// Sub and 0x8001 are reduced, yet it still matches by strong type.
			SearchLevels strong = path.GetStrongTypedCopy();
			Assert.IsType(path.GetType(), strong);
			Assert.NotEqual(path, strong);
			Assert.True(path.EqualsByStrongType(strong));
			Assert.Equal(0xC000, strong.LastLevelTypeIndex);
			Assert.Equal(0x8000, strong.GetLevelTypeIndex(1));

			// GetParentLevelsCopy leaves path untouched, while RemoveLastLevel changes clone in
			// place to the same two levels.
			SearchLevels parent = path.GetParentLevelsCopy();
			Assert.Equal(0x8001, parent.LastLevelTypeIndex);
			clone.RemoveLastLevel();
			Assert.Equal(parent, clone);
			Assert.Equal(Sub, path.LastLevelTypeIndex);

			// With true, removing the first level moves BeginTreeLevel from 1 to 2, leaving only
			// the 0x8001 level; with false, parent keeps 1.
			clone.RemoveFirstLevel(true);
			Assert.Equal(2, clone.BeginTreeLevel);
			Assert.Equal(new[] { 0x8001 }, clone.Cast<object>().Select((l, i) => clone.GetLevelTypeIndex(i)));
			parent.RemoveFirstLevel(false);
			Assert.Equal(1, parent.BeginTreeLevel);
			// clone and parent now hold the same single level and differ only in BeginTreeLevel,
			// so the begin level counts in both kinds of equality.
			Assert.False(clone.Equals(parent));
			Assert.False(clone.EqualsByStrongType(parent));
			clone.ChangeLastLevelTypeIndex(0x4000);
			Assert.Equal(0x4000, clone.LastLevelTypeIndex);
		}

		[Theory]
		[MemberData(nameof(Paths))]
		public void SearchPath_RoundTripsThroughBaseFormatter(SearchLevels path)
		{
			// The base formatter must restore the concrete subtype, not just a SearchLevels.
			SearchLevels back = RoundTrip(new SearchLevels.Formatter(), path);
			Assert.IsType(path.GetType(), back);
			Assert.Equal(path, back);
		}

		#endregion

		#region SingleObjectsCollection

		/// <summary>
		/// Writes what version 1 wrote: a list of checked paths.
		/// </summary>
		sealed class LegacyCollectionWriter : CompatibilityByteClassFormatter<List<SingleObject>>
		{
			/// <summary>
			/// Version byte 1 sends the reader down its legacy branch; this writer is only ever
			/// used for writing.
			/// </summary>
			protected override byte GetCompatibilityVersion(List<SingleObject> value) { return 1; }
			protected override void ProtectedSerializeTo(List<SingleObject> value, BinaryWriter writer) { Formatters.GetFormatter<List<SingleObject>>().SerializeTo(value, writer); }
			protected override List<SingleObject> ProtectedDeserializeFrom(byte compatibility, BinaryReader reader) { throw new NotSupportedException(); }
		}

		static SearchLevels<string> Path(string name) { return new SearchLevels<string>(1, new SearchLevel<string>(name, 0x4000)); }

		[Fact]
		public void SingleObjectsCollection_RoundTrips()
		{
			var collection = new SingleObjectsCollection(new List<SearchLevels<string>> { Path("a"), Path("b") });
			Assert.Equal(new[] { Path("a"), Path("b") }, RoundTrip(Formatters.GetFormatter<SingleObjectsCollection>(), collection));
		}

		[Fact]
		public void SingleObjectsCollection_Version1KeepsOnlyCheckedEntries()
		{
			var stream = new MemoryStream();
			var legacy = new List<SingleObject> { new SingleObject(Path("a"), true), new SingleObject(Path("b"), false), new SingleObject(Path("c"), true) };
			new LegacyCollectionWriter().SerializeTo(legacy, new BinaryWriter(stream));
			stream.Position = 0;
			var back = Formatters.GetFormatter<SingleObjectsCollection>().DeserializeFrom(new BinaryReader(stream));
			// The entry flagged false is dropped, and the checked ones keep their order.
			Assert.Equal(new[] { Path("a"), Path("c") }, back);
		}

		#endregion

		#region ScriptTextStorage

		[Fact]
		public void ScriptTextStorage_DropsCarriageReturnsAndReadsParts()
		{
			var storage = new ScriptTextStorage("ab\r\ncd");
			// "\r\n" is stored as "\n", so five characters remain; GetPart(1, 3) reads three
			// characters from offset 1 and leaves Length unchanged.
			Assert.Equal(5, storage.Length);
			Assert.Equal("ab\ncd", storage.Value);
			Assert.Equal("b\nc", storage.GetPart(1, 3));
			Assert.Equal(5, storage.Length);
			storage.Append("e");
			Assert.Equal(6, storage.Length);
			Assert.Equal("ab\ncde", storage.Value);
		}

		[Theory]
		[InlineData(2, 1, 2)]
		[InlineData(4, 2, 1)]
		[InlineData(5, 0, 0)]
		public void ScriptTextStorage_GetPointByOffset(int offset, int line, int column)
		{
			Assert.Equal(new ScriptPoint(line, column), new ScriptTextStorage("ab\ncd").GetPointByOffset(offset));
		}

		[Fact]
		public void ScriptTextStorage_AppendAfterLookupExtendsLineMap()
		{
			var storage = new ScriptTextStorage("ab\ncd");
			Assert.Equal(new ScriptPoint(2, 1), storage.GetPointByOffset(4));
			storage.Append("\r\nef\r\ng");
			Assert.Equal("ab\ncd\nef\ng", storage.Value);
			Assert.Equal(new ScriptPoint(3, 0), storage.GetPointByOffset(6));
			Assert.Equal(new ScriptPoint(4, 0), storage.GetPointByOffset(9));
			Assert.Equal(ScriptPoint.Empty, storage.GetPointByOffset(10));
		}

		[Fact]
		public void ScriptTextStorage_RoundTripsAndGoesOnAppending()
		{
			var storage = new ScriptTextStorage("ab\ncd");
			// Reading a part first puts the storage in its used state before it is serialized.
			storage.GetPart(0, 1);
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			Formatters.GetFormatter<ScriptTextStorage>().SerializeTo(storage, writer);
			// The trailing int checks that deserialization reads exactly the bytes the formatter
			// wrote.
			writer.Write(12345);
			storage.Append("x");
			stream.Position = 0;
			var reader = new BinaryReader(stream);
			var back = Formatters.GetFormatter<ScriptTextStorage>().DeserializeFrom(reader);
			Assert.Equal(12345, reader.ReadInt32());
			Assert.Equal("ab\ncdx", storage.Value);
			Assert.Equal("ab\ncd", back.Value);
			back.Append("ef");
			Assert.Equal("ab\ncdef", back.Value);
			Assert.Equal(7, back.Length);
			Assert.Equal(new ScriptPoint(2, 3), back.GetPointByOffset(6));
		}

		[Theory]
		[InlineData(TextEncoding.UTF8WithoutBOM, new byte[0])]
		[InlineData(TextEncoding.UTF8, new byte[] { 0xEF, 0xBB, 0xBF })]
		[InlineData(TextEncoding.USC2BigEndian, new byte[] { 0xFE, 0xFF })]
		public void ScriptTextStorage_CopyToFileInEncoding(TextEncoding encoding, byte[] preamble)
		{
			string path = System.IO.Path.GetTempFileName();
			try
			{
				var storage = new ScriptTextStorage("ab\r\nä");
				storage.CopyToFile(path, encoding);
				// The expected bytes are the encoding's preamble followed by the text with "\r\n"
				// already turned into "\n".
				byte[] expected = preamble.Concat(encoding.ToEncoding().GetBytes("ab\nä")).ToArray();
				Assert.Equal(expected, File.ReadAllBytes(path));
				// Copying to a file must leave the storage open for further appends.
				storage.Append("c");
				Assert.Equal("ab\näc", storage.Value);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void ScriptTextStorage_CloneIsIndependent()
		{
			var storage = new ScriptTextStorage("ab");
			ScriptTextStorage clone = storage.Clone();
			clone.Append("c");
			Assert.Equal("ab", storage.Value);
			Assert.Equal("abc", clone.Value);
		}

		#endregion

		#region ScriptLocation

		[Theory]
		[InlineData(0, 10, 2, 3, true)]
		[InlineData(0, 10, 0, 10, true)]
		[InlineData(0, 10, 5, 6, false)]
		[InlineData(3, 5, 2, 2, false)]
		[InlineData(5, 1, 5, 1, true)]
		public void ScriptLocation_ContainsLocation(int offset, int length, int innerOffset, int innerLength, bool contains)
		{
			// The inner location must start at or after the outer one and end at or before its
			// inclusive end; for example 0,10 ends at 9, so 5,6 ending at 10 is outside.
			Assert.Equal(contains, new ScriptLocation(offset, length).ContainsLocation(new ScriptLocation(innerOffset, innerLength)));
		}

		[Fact]
		public void ScriptLocation_EndOffsetComparersAndFormatter()
		{
			var location = new ScriptLocation(10, 5);
			// EndOffset is inclusive: 10 plus 5 minus 1.
			Assert.Equal(14, location.EndOffset);
			var list = new List<ScriptLocation> { new ScriptLocation(3, 1), location, new ScriptLocation(0, 9) };
			// Both comparers order by Offset only.
			list.Sort(ScriptLocation.OffsetComparer.Ascending);
			Assert.Equal(new[] { 0, 3, 10 }, list.Select(l => l.Offset));
			list.Sort(ScriptLocation.OffsetComparer.Descending);
			Assert.Equal(new[] { 10, 3, 0 }, list.Select(l => l.Offset));
			Assert.Equal(location, RoundTrip(Formatters.GetFormatter<ScriptLocation>(), location));
		}

		#endregion

		#region Platform infos

		public sealed class TestInfo : PlatformInfoBase<int, TestInfo>
		{
			public static readonly InfoDictionaryBase<int, TestInfo> AllInfos = new InfoDictionaryBase<int, TestInfo>("all");
			public static readonly InfoDictionaryBase<int, TestInfo> MssqlInfos = new InfoDictionaryBase<int, TestInfo>("mssql");
			// The same index on both platforms, so a lookup in the wrong dictionary shows.
			public static readonly TestInfo All5 = new TestInfo(5, AllInfos, ProviderPlatforms.All, "all-5");
			public static readonly TestInfo Mssql5 = new TestInfo(5, MssqlInfos, ProviderPlatforms.MSSQL, "mssql-5");

			TestInfo(int index, InfoDictionaryBase<int, TestInfo> dictionary, ProviderPlatforms platform, string name)
				: base(index, dictionary, platform, name)
			{
			}

			public static InfoDictionaryBase<int, TestInfo> GetDictionary(ProviderPlatforms platform)
			{
				// Any platform other than MSSQL falls back to the All dictionary.
				return platform == ProviderPlatforms.MSSQL ? MssqlInfos : AllInfos;
			}
		}

		public sealed class TestContext : ObjectWithInfoContext<int, TestInfo>
		{
			public override IInfoDictionary<int, TestInfo> GetDictionary(ProviderPlatforms platform) { return TestInfo.GetDictionary(platform); }
		}

		public sealed class TestObject : ObjectWithPlatformInfo<int, TestInfo, TestContext>
		{
			public static readonly Formatter<TestObject> Format = new Formatter();

			sealed class Formatter : FormatterBase<TestObject>
			{
				/// <summary>
				/// Only Text is written here; the info arrives already resolved as the first
				/// argument of Deserialize2.
				/// </summary>
				protected override void Serialize2(TestObject value, BinaryWriter writer) { writer.Write(value.Text); }
				protected override TestObject Deserialize2(TestInfo info, BinaryReader reader) { return new TestObject(info, reader.ReadString()); }
			}

			public TestObject(TestInfo info, string text) : base(info) { Text = text; }

			public string Text { get; }
		}

		[Fact]
		public void PlatformInfoFormatter_ResolvesFromPlatformDictionary()
		{
			var formatter = new PlatformInfoFormatter<int, TestInfo>(TestInfo.GetDictionary);
			// Both infos use index 5, so getting the same instance back shows the formatter looked
			// in the platform's own dictionary.
			Assert.Same(TestInfo.Mssql5, RoundTrip(formatter, TestInfo.Mssql5));
			Assert.Same(TestInfo.All5, RoundTrip(formatter, TestInfo.All5));
		}

		[Fact]
		public void ObjectWithPlatformInfo_FormatterResolvesInfoBeforePayload()
		{
			TestObject back = RoundTrip(TestObject.Format, new TestObject(TestInfo.Mssql5, "payload"));
			Assert.Same(TestInfo.Mssql5, back.Info);
			Assert.Equal("payload", back.Text);
			Assert.Same(TestInfo.All5, RoundTrip(TestObject.Format, new TestObject(TestInfo.All5, "x")).Info);
		}

		#endregion

		#region SetSelector and BitWorker

		[Fact]
		public void SetSelector_GetsAddedSetAndThrowsForUnknownIndex()
		{
			var selector = new SetSelector<int, string>(1);
			((ISetSelectorSetter<int, string>)selector).Add(1, "one");
			Assert.Equal("one", selector.GetSet(1));
			string set;
			Assert.False(selector.TryGetSet(2, out set));
			// TryGetSet reports an unknown index with false, while GetSet throws for it.
			Assert.Throws<ApplicationException>(() => selector.GetSet(2));
		}

		[Theory]
		[InlineData(0b1011, 0b0011, true)]
		[InlineData(0b1011, 0b0110, false)]
		[InlineData(0b1011, 0, true)]
		public void BitWorker_ContainsWholeMask(int value, int mask, bool expected)
		{
			// True only when every mask bit is set, so a zero mask always matches.
			Assert.Equal(expected, value.ContainsBitMask(mask));
		}

		[Fact]
		public void BitWorker_ContainsAnyOfMasks()
		{
			// True when any one mask is fully set: 0b1000 is inside 0b1011 but 0b0110 is not; an
			// empty list gives false.
			Assert.True(0b1011.ContainsBitMask(0b0110, 0b1000));
			Assert.False(0b1011.ContainsBitMask(0b0110, 0b0100));
			Assert.False(0b1011.ContainsBitMask(new int[0]));
		}

		#endregion

		#region MSSQL helpers

		/// <summary>
		/// Empty subclasses that exist only to fill the generic Condition and SearchObjTypeInfo
		/// type parameters.
		/// </summary>
		sealed class TestDivisor : Divisor { }

		sealed class TestCondition : Condition<TestDivisor> { }

		sealed class TestSearchObjectTypes : SearchObjectTypesBase
		{
			public static readonly TestCondition Condition = new TestCondition();

			public TestSearchObjectTypes() : base(4) { }

			protected override void FillTypes(Dictionary<SearchObjType, SearchObjTypeInfo> dictionary)
			{
				// Overloads without a parent give parent type 0; the target tree levels 2 to 5
				// tell the four entries apart.
				dictionary.Add(10, (byte)2, Condition);
				dictionary.Add(11, (byte)3, SearchObjTypeInfoConfig.None, Condition);
				dictionary.Add(12, 10, (byte)4, Condition);
				// The cast picks the overload that takes a condition while passing null.
				dictionary.Add(13, 10, (byte)5, SearchObjTypeInfoConfig.None, null as TestCondition);
			}

			protected override void FillSet(SearchObjTypeFilterSet standardSet)
			{
				standardSet.Add(10);
				standardSet.Add(11, 10);
				// The Checked flag defaults to false when it is omitted; the parent argument is
				// optional, as above.
				standardSet.Add(12, true);
				standardSet.Add(13, 10, true);
			}
		}

		[Fact]
		public void SearchObjectTypes_AddOverloadsFillTypesAndSet()
		{
			var types = new TestSearchObjectTypes();
			// The cast checks that every info was created as SearchObjTypeInfo<TestDivisor>.
			var infos = types.FilterTypes.ToDictionary(p => p.Key.Type, p => (SearchObjTypeInfo<TestDivisor>)p.Value);
			Assert.Equal(new[] { 0, 0, 10, 10 }, infos.Values.Select(i => i.Type.ParentType));
			Assert.Equal(new byte[] { 2, 3, 4, 5 }, infos.Values.Select(i => i.TargetTreeLevel));
			Assert.Same(TestSearchObjectTypes.Condition, infos[12].Condition);
			Assert.Null(infos[13].Condition);
			// The key includes the parent type, so type 12 is found only together with parent 10.
			Assert.Same(infos[12], types.FilterTypes[new SearchObjType(12, 10)]);
			Assert.All(types.FilterTypes, p => Assert.Same(p.Key, p.Value.Type));

			var filters = types.StandardSet.Types;
			Assert.Equal(new[] { 10, 11, 12, 13 }, filters.Select(f => f.Type.Type));
			Assert.Equal(new[] { 0, 10, 0, 10 }, filters.Select(f => f.Type.ParentType));
			Assert.Equal(new[] { false, false, true, true }, filters.Select(f => f.Checked));
			Assert.All(filters, f => Assert.True(f.Visible));
		}

		public static IEnumerable<object[]> Numbers()
		{
			foreach (object value in new object[] { (byte)1, (short)-2, 3, 4L, 5.5m, new SqlDecimal(-12.345m), null })
				yield return new[] { value };
		}

		[Theory]
		[MemberData(nameof(Numbers))]
		public void MultiNumber_RoundTripsEachNumberType(object value)
		{
			object back = RoundTrip(ObjPropertyFormatters.MultiNumber, value);
			Assert.Equal(value, back);
			// The exact runtime type must survive, so for example (short)-2 cannot come back as an
			// int; null must come back as null.
			Assert.Equal(value?.GetType(), back?.GetType());
		}

		[Fact]
		public void MultiNumber_ThrowsForOtherType()
		{
			// double is not among the supported number types, so serializing one throws.
			Assert.Throws<ApplicationException>(() => ObjPropertyFormatters.MultiNumber.SerializeTo(1.5d, new BinaryWriter(new MemoryStream())));
		}

		#endregion

		#region Pair collections and LargeDictionary

		[Fact]
		public void LargeDictionary_Sizes()
		{
			Assert.Equal(2647, LargeDictionary.MAX_DICTIONARY_SIZE);
			// HALF is MAX divided by 2 with integer division (2647 / 2 = 1323), and the two PRIME
			// constants are the nearest primes on either side, 1321 and 1327.
			Assert.Equal(1323, LargeDictionary.HALF_MAX_DICTIONARY_SIZE);
			Assert.Equal(1321, LargeDictionary.PRIME_BELOW_HALF_MAX_DICTIONARY_SIZE);
			Assert.Equal(1327, LargeDictionary.PRIME_ABOVE_HALF_MAX_DICTIONARY_SIZE);
		}

		#endregion
	}
}

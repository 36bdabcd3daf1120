using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Scripter;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared;
using Quest.Shared.Decorators.Values;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using Xunit;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class OptionsTests
	{
		const int Sentinel = 0x5EA1ED;

		static T[] RoundTrip<T>(Formatter<T> formatter, params T[] values)
		{
			return MessagingTests.RoundTrip(formatter, values);
		}

		static IValue<T> V<T>(T value)
		{
			return new ValueDecorator<T>(value);
		}

		static IEnumerable<FieldInfo> OptionFields(Type type)
		{
			return type.GetNestedTypes().SelectMany(nested => nested.GetFields(BindingFlags.Public | BindingFlags.Static)
				.Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition().Name == "OptionInfo`1")
				.Concat(OptionFields(nested)));
		}

		/// <summary>
		/// Loads the library afresh, so its static state starts empty, and touches
		/// <paramref name="firstTouched"/> before anything else of it.
		/// </summary>
		[Theory]
		[InlineData("CommonOptions")]
		[InlineData("CommonOptions+Snapshot+Header")]
		[InlineData("CommonOptions+Model+Load")]
		[InlineData("CommonOptions+Script+ObjectToAction")]
		[InlineData("CommonOptions+Model+DDLScripting")]
		[InlineData("CommonOptions+Module+Depends")]
		[InlineData("CommonOptions+CommonOperations+RunScript")]
		[InlineData("Options.OptionGroups+Module")]
		public void CommonOptions_RegistersEveryDeclaredOption_WhicheverGroupIsTouchedFirst(string firstTouched)
		{
			var context = new AssemblyLoadContext(firstTouched, true);
			try
			{
				Assembly library = context.LoadFromAssemblyPath(typeof(CommonOptions).Assembly.Location);
				RuntimeHelpers.RunClassConstructor(library.GetType("Quest.Schema.Common.Interfaces." + firstTouched, true).TypeHandle);
				Type common = library.GetType("Quest.Schema.Common.Interfaces.CommonOptions", true);
				Func<string, string, object> option = (group, name) => library.GetType("Quest.Schema.Common.Interfaces.CommonOptions+" + group, true).GetField(name).GetValue(null);
				Func<object, IEnumerable<object>> aliases = o => ((IEnumerable)o.GetType().GetProperty("Aliases").GetValue(o)).Cast<object>();

				var declared = OptionFields(common).Select(f => f.GetValue(null)).ToList();
				object dictionary = common.GetField("Dictionary").GetValue(null);
				Assert.DoesNotContain(null, declared);
				Assert.Equal(declared, ((IEnumerable)dictionary).Cast<object>().OrderBy(declared.IndexOf));
				Assert.Equal(0, dictionary.GetType().GetProperty("SuspendAliases").GetValue(dictionary));

				var aliased = new List<object>();
				foreach (var pair in new[] { ("Snapshot+Load", "LoadType", "Snapshot+Header", "LoadType"), ("Script+ObjectToAction", "PrintObjectHeader", "Model+DDLScripting", "PrintObjectHeaders"),
					("Script+ObjectToAction", "DropIfExists", "Model+DDLScripting", "DropIfExists"), ("Script+ObjectToAction", "IncludePropertyDefaults", "Model+DDLScripting", "IncludePropertyDefaults") })
				{
					object first = option(pair.Item1, pair.Item2), second = option(pair.Item3, pair.Item4);
					Assert.Equal(new[] { second }, aliases(first));
					Assert.Equal(new[] { first }, aliases(second));
					aliased.Add(first);
					aliased.Add(second);
				}
				Assert.All(declared.Except(aliased), o => Assert.Empty(aliases(o)));
			}
			finally
			{
				context.Unload();
			}
		}

		[Fact]
		public void OptionInfo_GivesDefaultsAndJudgesValues()
		{
			var loadDepends = CommonOptions.Model.Load.LoadDepends;
			var delimiter = CommonOptions.Script.Generator.Delimiter;
			var ignoreList = CommonOptions.Model.Normalization.IgnoreList;

			Assert.True(loadDepends.GetDefault());
			Assert.False(CommonOptions.Model.Load.Merge.GetDefault());
			Assert.Equal("GO", delimiter.GetDefault());
			Assert.Null(CommonOptions.Module.Depends.ModelSlotNumber.GetDefault());
			Assert.Equal(SnapshotLoadTypes.FullLoad, CommonOptions.Snapshot.Load.LoadType.GetDefault());
			Assert.Empty(ignoreList.GetDefault());
			Assert.NotSame(ignoreList.GetDefault(), ignoreList.GetDefault());
			Assert.Equal(true, loadDepends.GetDefaultValue().Value);

			Assert.True(loadDepends.IsDefault(true));
			Assert.False(loadDepends.IsDefault(V(false)));
			Assert.True(delimiter.IsDefault(V("GO")));
			Assert.Throws<InvalidCastException>(() => loadDepends.IsDefault(V("true")));

			Assert.True(delimiter.ValueEquals(V("GO"), delimiter.GenerateValue("GO")));
			Assert.False(delimiter.ValueEquals(V("GO"), V("go")));
			Assert.False(delimiter.ValueEquals(V("1"), V(1)));
			Assert.False(delimiter.ValueEquals(null, V("GO")));
			Assert.True(delimiter.CheckValueType(delimiter.GenerateValue("x")));
			Assert.False(delimiter.CheckValueType(V(1)));
			Assert.Throws<InvalidCastException>(() => delimiter.GenerateValue(1));
		}

		[Fact]
		public void OptionInfo_CopiesAndStartsInitialization()
		{
			var objects = new List<GranularLoadSearchObj> { null };
			var copy = (List<GranularLoadSearchObj>)CommonOptions.Snapshot.Load.GranularLoadObjects.Copy(V(objects)).Value;
			Assert.NotSame(objects, copy);
			Assert.Equal(objects, copy);
			Assert.Equal("GO;", CommonOptions.Script.Generator.Delimiter.Copy(V("GO;")).Value);

			// The header options stay empty by default and take the time and user when initialized.
			Assert.Equal(DateTime.MinValue, CommonOptions.Snapshot.Header.DataCreated.GetDefault());
			Assert.Null(CommonOptions.Snapshot.Header.CreatedBy.GetDefault());
			DateTime before = DateTime.Now;
			Assert.InRange((DateTime)CommonOptions.Snapshot.Header.DataCreated.StartInitialization().Value, before, DateTime.Now);
			Assert.Equal(Environment.UserName, CommonOptions.Snapshot.Header.CreatedBy.StartInitialization().Value);
		}

		public static IEnumerable<object[]> OptionValues()
		{
			yield return new object[] { CommonOptions.Script.Generator.Delimiter, "GO;" };
			yield return new object[] { CommonOptions.Snapshot.Load.LoadType, SnapshotLoadTypes.GranularLoad };
			yield return new object[] { CommonOptions.Snapshot.Header.DataCreated, new DateTime(2024, 5, 6, 7, 8, 9) };
			yield return new object[] { CommonOptions.Snapshot.Header.ProductVersion, new Version(1, 2, 3) };
			yield return new object[] { CommonOptions.Module.Depends.ModelSlotNumber, 3 };
			yield return new object[] { CommonOptions.Module.Depends.ModelSlotNumber, null };
			yield return new object[] { CommonOptions.Model.Normalization.IgnoreList, new List<SearchLevels<string>> { new SearchLevels<string>(1, new SearchLevel<string>("T", 0xC000)) } };
		}

		[Theory]
		[MemberData(nameof(OptionValues))]
		public void OptionInfo_ValueRoundTrips(OptionInfo option, object value)
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			option.Serialize(option.GenerateValue(value), writer);
			writer.Write(Sentinel);
			stream.Position = 0;
			var reader = new BinaryReader(stream);

			IValue read = option.Deserialize(reader);
			Assert.True(option.CheckValueType(read));
			Assert.Equal(value, read.Value);
			Assert.Equal(Sentinel, reader.ReadInt32());
		}

		[Fact]
		public void OptionAndGroup_RoundTripAsReferencesResolvedThroughTheOptionsService()
		{
			// ScriptRunner shares its name with Context; only the index tells them apart.
			OptionInfo[] options = RoundTrip(Formatters.GetFormatter<OptionInfo>(), CommonOptions.Model.Load.Merge, CommonOptions.Module.ObjectToAction.ScriptRunner);
			Assert.Same(CommonOptions.Model.Load.Merge, options[0]);
			Assert.Same(CommonOptions.Module.ObjectToAction.ScriptRunner, options[1]);

			var groupFormatter = Formatters.GetFormatter<OptionGroupInfo>();
			OptionGroupInfo[] groups = RoundTrip(groupFormatter, OptionGroups.Model.Load, OptionGroups.CommonOperations.RecreateSchema);
			Assert.Same(OptionGroups.Model.Load, groups[0]);
			Assert.Same(OptionGroups.CommonOperations.RecreateSchema, groups[1]);

			// A group of a platform without an options service cannot be read back.
			var orphan = new OptionGroupInfo(-1, new InfoDictionaryBase<short, OptionGroupInfo>("Orphans"), "Orphan", ProviderPlatforms.PlatformIndependent);
			Assert.Throws<ApplicationException>(() => RoundTrip(groupFormatter, orphan));
		}

		[Fact]
		public void OptionsStorage_ReadsItsOwnValue_ThenAnAliasValue_ThenTheDefault()
		{
			var storage = new OptionsStorage(ProviderPlatforms.All, OptionGroups.Model.Load, OptionGroups.Snapshot.Header);
			var loadDepends = CommonOptions.Model.Load.LoadDepends;

			Assert.True(storage.GetValue(loadDepends));
			storage.SetValue(loadDepends, false);
			Assert.False(storage.GetValue(loadDepends));
			storage.SetValue(loadDepends, true);
			Assert.True(storage.GetValue(loadDepends));

			storage.SetValue(CommonOptions.Snapshot.Header.LoadType, SnapshotLoadTypes.GranularLoad);
			Assert.Equal(SnapshotLoadTypes.GranularLoad, storage.GetValue(CommonOptions.Snapshot.Load.LoadType));
			Assert.True(storage.Contains(OptionGroups.Snapshot.Header));
			Assert.False(storage.Contains(OptionGroups.Snapshot.Load));

			// The service keeps one storage per group.
			var service = GlobalServices.Get<OptionsService>(ProviderPlatforms.All);
			Assert.Same(CommonOptions.Dictionary, service.Options);
			Assert.Same(service.GetOptions(OptionGroups.Model.Sync), service.GetOptions(OptionGroups.Model.Sync));
			Assert.True(service.GetOptions(OptionGroups.Model.Sync).Contains(OptionGroups.Model.Sync));
		}

		[Fact]
		public void OptionsStorage_ApplyAndClone_CopyGroupsAndValues()
		{
			var target = new OptionsStorage(ProviderPlatforms.All, OptionGroups.Model.Load);
			target.SetValue(CommonOptions.Model.Load.StoreInMemory, true);
			target.SetValue(CommonOptions.Module.DirectSet.ModelLoadOptions, new OptionsStorage(ProviderPlatforms.All));
			var source = new OptionsStorage(ProviderPlatforms.All, OptionGroups.Module.DirectSet, OptionGroups.Snapshot.Load);
			// A default value is dropped, unless the option always keeps its value.
			source.SetValue(CommonOptions.Model.Load.StoreInMemory, false);
			source.SetValue(CommonOptions.Module.DirectSet.ModelLoadOptions, null);
			source.SetValue(CommonOptions.Model.Load.Merge, true);
			var objects = new List<GranularLoadSearchObj> { null };
			source.SetValue(CommonOptions.Snapshot.Load.GranularLoadObjects, objects);

			target.Apply(source);
			Assert.True(target.Contains(OptionGroups.Model.Load) && target.Contains(OptionGroups.Module.DirectSet) && target.Contains(OptionGroups.Snapshot.Load));
			Assert.True(target.GetValue(CommonOptions.Model.Load.StoreInMemory));
			Assert.Null(target.GetValue(CommonOptions.Module.DirectSet.ModelLoadOptions));
			Assert.True(target.GetValue(CommonOptions.Model.Load.Merge));
			Assert.NotSame(objects, target.GetValue(CommonOptions.Snapshot.Load.GranularLoadObjects));

			OptionsStorage clone = target.Clone();
			clone.SetValue(CommonOptions.Model.Load.Merge, false);
			Assert.True(target.GetValue(CommonOptions.Model.Load.Merge));
			Assert.True(clone.GetValue(CommonOptions.Model.Load.StoreInMemory));
			Assert.True(clone.Contains(OptionGroups.Module.DirectSet));
			Assert.Equal(objects, clone.GetValue(CommonOptions.Snapshot.Load.GranularLoadObjects));
			Assert.NotSame(target.GetValue(CommonOptions.Snapshot.Load.GranularLoadObjects), clone.GetValue(CommonOptions.Snapshot.Load.GranularLoadObjects));

			OptionsStorage[] read = RoundTrip(Formatters.GetFormatter<OptionsStorage>(), clone, null);
			Assert.Null(read[1]);
			Assert.Equal(ProviderPlatforms.All, read[0].Platform);
			Assert.True(read[0].Contains(OptionGroups.Model.Load) && read[0].Contains(OptionGroups.Module.DirectSet) && read[0].Contains(OptionGroups.Snapshot.Load));
			Assert.Equal((false, true, true), (read[0].GetValue(CommonOptions.Model.Load.Merge), read[0].GetValue(CommonOptions.Model.Load.StoreInMemory), read[0].GetValue(CommonOptions.Model.Load.LoadDepends)));
			Assert.Null(read[0].GetValue(CommonOptions.Module.DirectSet.ModelLoadOptions));
			Assert.Equal(objects, read[0].GetValue(CommonOptions.Snapshot.Load.GranularLoadObjects));
		}
	}
}

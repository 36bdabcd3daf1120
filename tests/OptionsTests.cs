/*
 * Tests option metadata, option storage and their serialization. Options are OptionInfo fields
 * declared on nested classes of CommonOptions and gathered in CommonOptions.Dictionary. Two tests
 * load the library a second time into a collectible AssemblyLoadContext, so that static
 * initialization or deserialization runs first against fresh static state. They reach that copy
 * only through reflection. OptionsStorage holds values for given groups and a platform. Reading
 * falls back from the option's own value to an alias's value and then to the default. The last
 * test traces Apply, Clone and RoundTrip over one storage.
 */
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
using static Quest.Schema.Common.Interfaces.Tests.Serialized;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class OptionsTests
	{
		/// <summary>
		/// Wraps a raw value in the IValue form that several option methods take.
		/// </summary>
		static IValue<T> V<T>(T value)
		{
			return new ValueDecorator<T>(value);
		}

		/// <summary>
		/// Recursively gathers OptionInfo&lt;T&gt; fields, listing each nested type's own fields
		/// before those of its nested types. The generic definition is matched by name because a
		/// type loaded in another load context is a different Type object.
		/// </summary>
		static IEnumerable<FieldInfo> OptionFields(Type type)
		{
			return type.GetNestedTypes().SelectMany(nested => nested.GetFields(BindingFlags.Public | BindingFlags.Static)
				.Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition().Name == "OptionInfo`1")
				.Concat(OptionFields(nested)));
		}

		// The library is loaded afresh, so its static state starts empty, and firstTouched is touched before anything else of it.
		[Theory]
		[InlineData("CommonOptions")]
		[InlineData("CommonOptions+Snapshot+Header")]
		[InlineData("CommonOptions+Script+ObjectToAction")]
		[InlineData("CommonOptions+CommonOperations+RunScript")]
		[InlineData("Options.OptionGroups+Module")]
		public void CommonOptions_RegistersEveryDeclaredOption_WhicheverGroupIsTouchedFirst(string firstTouched)
		{
			// The context is collectible, so it can be unloaded in finally.
			var context = new AssemblyLoadContext(firstTouched, true);
			try
			{
				Assembly library = context.LoadFromAssemblyPath(typeof(CommonOptions).Assembly.Location);
				// Runs the static constructor of the chosen type before any other member of the
				// fresh copy is used. In reflection names, + separates nested types.
				RuntimeHelpers.RunClassConstructor(library.GetType("Quest.Schema.Common.Interfaces." + firstTouched, true).TypeHandle);
				Type common = library.GetType("Quest.Schema.Common.Interfaces.CommonOptions", true);
				// Reads a static option field of a CommonOptions group by reflection, since the
				// fresh copy's types differ from those this test was compiled against.
				Func<string, string, object> option = (group, name) => library.GetType("Quest.Schema.Common.Interfaces.CommonOptions+" + group, true).GetField(name).GetValue(null);
				// Reads an option's Aliases property as plain objects.
				Func<object, IEnumerable<object>> aliases = o => ((IEnumerable)o.GetType().GetProperty("Aliases").GetValue(o)).Cast<object>();

				var declared = OptionFields(common).Select(f => f.GetValue(null)).ToList();
				object dictionary = common.GetField("Dictionary").GetValue(null);
				Assert.DoesNotContain(null, declared);
				// The dictionary's contents are sorted into declaration order before comparing, so
				// both must hold exactly the same options. An option in the dictionary that was
				// not declared gets IndexOf -1 and breaks the match.
				Assert.Equal(declared, ((IEnumerable)dictionary).Cast<object>().OrderBy(declared.IndexOf));
				// SuspendAliases must read 0 after registration.
				Assert.Equal(0, dictionary.GetType().GetProperty("SuspendAliases").GetValue(dictionary));

				var aliased = new List<object>();
				// Four alias pairs. Each side must list exactly the other as its only alias, for
				// example Snapshot.Load.LoadType and Snapshot.Header.LoadType.
				foreach (var pair in new[] { ("Snapshot+Load", "LoadType", "Snapshot+Header", "LoadType"), ("Script+ObjectToAction", "PrintObjectHeader", "Model+DDLScripting", "PrintObjectHeaders"),
					("Script+ObjectToAction", "DropIfExists", "Model+DDLScripting", "DropIfExists"), ("Script+ObjectToAction", "IncludePropertyDefaults", "Model+DDLScripting", "IncludePropertyDefaults") })
				{
					object first = option(pair.Item1, pair.Item2), second = option(pair.Item3, pair.Item4);
					Assert.Equal(new[] { second }, aliases(first));
					Assert.Equal(new[] { first }, aliases(second));
					aliased.AddRange(new[] { first, second });
				}
				// Every other declared option has no aliases.
				Assert.All(declared.Except(aliased), o => Assert.Empty(aliases(o)));
			}
			finally
			{
				// Unloading in finally releases the fresh copy even when an assertion fails.
				context.Unload();
			}
		}

		[Fact]
		public void OptionInfo_GivesDefaults_JudgesAndCopiesValues_AndStartsInitialization()
		{
			var loadDepends = CommonOptions.Model.Load.LoadDepends;
			var delimiter = CommonOptions.Script.Generator.Delimiter;
			var ignoreList = CommonOptions.Model.Normalization.IgnoreList;
			// ModelSlotNumber defaults to null.
			Assert.Equal((true, "GO", null, SnapshotLoadTypes.FullLoad), (loadDepends.GetDefault(), delimiter.GetDefault(), CommonOptions.Module.Depends.ModelSlotNumber.GetDefault(), CommonOptions.Snapshot.Load.LoadType.GetDefault()));
			Assert.Empty(ignoreList.GetDefault());
			// Each GetDefault call returns a new list instance.
			Assert.NotSame(ignoreList.GetDefault(), ignoreList.GetDefault());

			// IsDefault accepts a raw value or an IValue. A value of the wrong type throws instead
			// of returning false.
			Assert.True(loadDepends.IsDefault(true));
			Assert.False(loadDepends.IsDefault(V(false)));
			Assert.Throws<InvalidCastException>(() => loadDepends.IsDefault(V("true")));
			// ValueEquals compares the wrapped values. Case matters, the string "1" does not equal
			// the int 1, and a null first value gives false.
			Assert.True(delimiter.ValueEquals(V("GO"), delimiter.GenerateValue("GO")));
			Assert.False(delimiter.ValueEquals(V("GO"), V("go")));
			Assert.False(delimiter.ValueEquals(V("1"), V(1)));
			Assert.False(delimiter.ValueEquals(null, V("GO")));
			// The string option Delimiter rejects an int: CheckValueType returns false and
			// GenerateValue throws.
			Assert.False(delimiter.CheckValueType(V(1)));
			Assert.Throws<InvalidCastException>(() => delimiter.GenerateValue(1));

			// A list holding one null element. Copy must return a new list with equal content.
			var objects = new List<GranularLoadSearchObj> { null };
			var copy = (List<GranularLoadSearchObj>)CommonOptions.Snapshot.Load.GranularLoadObjects.Copy(V(objects)).Value;
			Assert.NotSame(objects, copy);
			Assert.Equal(objects, copy);

			// The header options stay empty by default and take the time and user when initialized.
			Assert.Equal((DateTime.MinValue, null), (CommonOptions.Snapshot.Header.DataCreated.GetDefault(), CommonOptions.Snapshot.Header.CreatedBy.GetDefault()));
			// before bounds the time from below; StartInitialization must fill in a moment between
			// it and the check.
			DateTime before = DateTime.Now;
			Assert.InRange((DateTime)CommonOptions.Snapshot.Header.DataCreated.StartInitialization().Value, before, DateTime.Now);
			Assert.Equal(Environment.UserName, CommonOptions.Snapshot.Header.CreatedBy.StartInitialization().Value);
			// Merge, with no special initialization here, starts from its default.
			Assert.Equal(CommonOptions.Model.Load.Merge.GetDefault(), CommonOptions.Model.Load.Merge.StartInitialization().Value);
		}

		[Fact]
		public void OptionAndGroup_RoundTripAsReferencesResolvedThroughTheOptionsService()
		{
			OptionInfo[] options = { CommonOptions.Model.Load.Merge, CommonOptions.Module.ObjectToAction.ScriptRunner };
			// Built-in options and groups read back equal to the originals.
			Assert.Equal(options, options.Select(o => RoundTrip(o)));

			OptionGroupInfo[] groups = { OptionGroups.Model.Load, OptionGroups.CommonOperations.RecreateSchema };
			Assert.Equal(groups, groups.Select(g => RoundTrip(g)));

			// An option and a group of the MSSQL caller resolve through the service it registers.
			var callerGroups = new InfoDictionaryBase<short, OptionGroupInfo>("MSSQL Option Groups");
			var callerOptions = new OptionInfoDictionary("MSSQL Options");
			var export = new OptionGroupInfo(-500, callerGroups, "Shop.Export", ProviderPlatforms.MSSQL);
			// An MSSQL option in the caller's own dictionary, placed under the export group, whose
			// default function returns 100 for any platform.
			OptionInfo batchSize = new OptionInfo<int>(-50001, "BatchSize", callerOptions, ProviderPlatforms.MSSQL, null, null, export, platform => 100, null, null);
			// Registering an OptionsService for MSSQL with these dictionaries lets the reads below
			// return the same instances.
			GlobalServices.Register(ProviderPlatforms.MSSQL, new OptionsService(ProviderPlatforms.MSSQL, () => callerOptions, callerGroups));
			Assert.Same(batchSize, RoundTrip(batchSize));
			Assert.Same(export, RoundTrip(export));

			// A group of a platform without an options service cannot be read back.
			var orphan = new OptionGroupInfo(-1, new InfoDictionaryBase<short, OptionGroupInfo>("Orphans"), "Orphan", ProviderPlatforms.PlatformIndependent);
			Assert.Throws<ApplicationException>(() => RoundTrip(orphan));
		}

		[Fact]
		public void OptionAndGroup_AreReadBackAsTheFirstUseOfAFreshlyLoadedLibrary()
		{
			var stream = new MemoryStream();
			var writer = new BinaryWriter(stream);
			// Writes with this context's formatters, an option first and then a group.
			Formatters.GetFormatter<OptionInfo>().SerializeTo(CommonOptions.Snapshot.Header.Description, writer);
			Formatters.GetFormatter<OptionGroupInfo>().SerializeTo(OptionGroups.Snapshot.Header, writer);

			var context = new AssemblyLoadContext("References", true);
			try
			{
				Assembly library = context.LoadFromAssemblyPath(typeof(CommonOptions).Assembly.Location);
				MethodInfo getFormatter = library.GetType("Quest.Shared.Serialization.Formatters", true).GetMethod("GetFormatter");
				// Copies the bytes into a new stream, so reading starts at the beginning.
				var reader = new BinaryReader(new MemoryStream(stream.ToArray()));
				// Gets the fresh copy's formatter for the named type and reads one value. Calls
				// must follow the write order because the reader is sequential.
				Func<string, object> read = type =>
				{
					object formatter = getFormatter.MakeGenericMethod(library.GetType("Quest.Schema.Common.Interfaces.Options." + type, true)).Invoke(null, null);
					return formatter.GetType().GetMethod("DeserializeFrom").Invoke(formatter, new object[] { reader });
				};
				// The option is read before the group, matching the write order.
				object option = read("OptionInfo"), group = read("OptionGroupInfo");
				// Reading must return the fresh copy's own static field instances, even though
				// nothing else in that copy was touched first.
				Assert.Same(library.GetType("Quest.Schema.Common.Interfaces.CommonOptions+Snapshot+Header", true).GetField("Description").GetValue(null), option);
				Assert.Same(library.GetType("Quest.Schema.Common.Interfaces.Options.OptionGroups+Snapshot", true).GetField("Header").GetValue(null), group);
			}
			finally
			{
				context.Unload();
			}
		}

		[Fact]
		public void OptionsStorage_ReadsItsOwnValue_ThenAnAliasValue_ThenTheDefault()
		{
			// Storage for the All platform, covering two groups.
			var storage = new OptionsStorage(ProviderPlatforms.All, OptionGroups.Model.Load, OptionGroups.Snapshot.Header);
			var loadDepends = CommonOptions.Model.Load.LoadDepends;

			// An unset option reads its default, which is true for LoadDepends.
			Assert.True(storage.GetValue(loadDepends));
			storage.SetValue(loadDepends, false);
			Assert.False(storage.GetValue(loadDepends));

			// Setting Header.LoadType makes Snapshot.Load.LoadType read the same value through the
			// alias.
			storage.SetValue(CommonOptions.Snapshot.Header.LoadType, SnapshotLoadTypes.GranularLoad);
			Assert.Equal(SnapshotLoadTypes.GranularLoad, storage.GetValue(CommonOptions.Snapshot.Load.LoadType));
			// Set to its default while its alias has a value, an option reads its default, not the alias value.
			storage.SetValue(CommonOptions.Snapshot.Load.LoadType, SnapshotLoadTypes.FullLoad);
			Assert.Equal(SnapshotLoadTypes.FullLoad, storage.GetValue(CommonOptions.Snapshot.Load.LoadType));
			// Contains reports Header, which was given to the constructor, but not Load, even
			// after a Load option was set.
			Assert.True(storage.Contains(OptionGroups.Snapshot.Header));
			Assert.False(storage.Contains(OptionGroups.Snapshot.Load));

			// The service keeps one storage per group.
			var service = GlobalServices.Get<OptionsService>(ProviderPlatforms.All);
			// The All-platform service exposes CommonOptions.Dictionary as its options.
			Assert.Same(CommonOptions.Dictionary, service.Options);
			// Repeated requests for one group return the same storage, and it contains that group.
			Assert.Same(service.GetOptions(OptionGroups.Model.Sync), service.GetOptions(OptionGroups.Model.Sync));
			Assert.True(service.GetOptions(OptionGroups.Model.Sync).Contains(OptionGroups.Model.Sync));
		}

		[Fact]
		public void OptionsStorage_ApplyAndClone_CopyGroupsAndValues()
		{
			// target starts with a value for StoreInMemory and a nested storage for
			// ModelLoadOptions.
			var target = new OptionsStorage(ProviderPlatforms.All, OptionGroups.Model.Load);
			target.SetValue(CommonOptions.Model.Load.StoreInMemory, true);
			target.SetValue(CommonOptions.Module.DirectSet.ModelLoadOptions, new OptionsStorage(ProviderPlatforms.All));
			var source = new OptionsStorage(ProviderPlatforms.All, OptionGroups.Module.DirectSet, OptionGroups.Snapshot.Load);
			// A default value is dropped, unless the option always keeps its value.
			source.SetValue(CommonOptions.Model.Load.StoreInMemory, false);
			// The null for ModelLoadOptions is kept and overwrites target's nested storage.
			source.SetValue(CommonOptions.Module.DirectSet.ModelLoadOptions, null);
			source.SetValue(CommonOptions.Model.Load.Merge, true);
			var objects = new List<GranularLoadSearchObj> { null };
			source.SetValue(CommonOptions.Snapshot.Load.GranularLoadObjects, objects);

			// Apply adds source's groups to target and copies the values it keeps.
			target.Apply(source);
			Assert.True(target.Contains(OptionGroups.Model.Load) && target.Contains(OptionGroups.Module.DirectSet) && target.Contains(OptionGroups.Snapshot.Load));
			// source's false for StoreInMemory was dropped, so target keeps true.
			Assert.True(target.GetValue(CommonOptions.Model.Load.StoreInMemory));
			Assert.Null(target.GetValue(CommonOptions.Module.DirectSet.ModelLoadOptions));
			Assert.True(target.GetValue(CommonOptions.Model.Load.Merge));
			// The list arrives as a copy, not the caller's instance.
			Assert.NotSame(objects, target.GetValue(CommonOptions.Snapshot.Load.GranularLoadObjects));

			// The clone is independent: changing its Merge leaves target's true, and its list is a
			// separate copy.
			OptionsStorage clone = target.Clone();
			clone.SetValue(CommonOptions.Model.Load.Merge, false);
			Assert.True(target.GetValue(CommonOptions.Model.Load.Merge));
			Assert.NotSame(target.GetValue(CommonOptions.Snapshot.Load.GranularLoadObjects), clone.GetValue(CommonOptions.Snapshot.Load.GranularLoadObjects));

			// The round trip keeps the platform, groups and values. LoadDepends, never set, still
			// reads its default of true.
			OptionsStorage read = RoundTrip(clone);
			Assert.Equal(ProviderPlatforms.All, read.Platform);
			Assert.True(read.Contains(OptionGroups.Model.Load) && read.Contains(OptionGroups.Module.DirectSet) && read.Contains(OptionGroups.Snapshot.Load));
			Assert.Equal((false, true, true), (read.GetValue(CommonOptions.Model.Load.Merge), read.GetValue(CommonOptions.Model.Load.StoreInMemory), read.GetValue(CommonOptions.Model.Load.LoadDepends)));
			Assert.Null(read.GetValue(CommonOptions.Module.DirectSet.ModelLoadOptions));
			// The copied list compares equal by content.
			Assert.Equal(objects, read.GetValue(CommonOptions.Snapshot.Load.GranularLoadObjects));
		}
	}
}

/*
 * Checks that the localizers turn messages, enum values, flag values and option indexes into text
 * read from the assembly's embedded resources. MessageLocalizer localizes a message by asking a
 * per-argument localizer for each argument value's text and filling the message's template with
 * the results. Texts builds such a localizer from one lambda, so each test decides what every
 * placeholder becomes. CheckNames tests name localizers by reading the expected text from the same
 * resource set, and it expects an ApplicationException wherever no entry exists. The Required and
 * Levels builders come from MessagingTests through the static import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Localization.Localizers.Options;
using Quest.Schema.Common.Interfaces.Localization.Messaging;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Scripter;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Shared;
using Quest.Shared.Decorators.Values;
using Quest.Shared.Dictionary;
using Quest.Shared.Localization;
using Xunit;
using static Quest.Schema.Common.Interfaces.Tests.MessagingTests;
using L = Quest.Schema.Common.Interfaces.Localization;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class LocalizationTests
	{
		/// <summary>
		/// Wraps a delegate in the abstract Localizer base so a test can supply localization logic
		/// inline. Localize only calls the stored delegate.
		/// </summary>
		sealed class FuncLocalizer<TIn, TOut> : Localizer<TIn, TOut>
		{
			readonly Func<TIn, TOut> m_localize;

			public FuncLocalizer(Func<TIn, TOut> localize)
			{
				m_localize = localize;
			}

			public override TOut Localize(TIn value)
			{
				return m_localize(value);
			}
		}

		/// <summary>
		/// Builds a two-stage localizer. For each argument description, the outer FuncLocalizer
		/// returns an inner one that closes over that argument and passes both the argument and its
		/// value to text.
		/// </summary>
		static MessageLocalizer Texts(Func<MessageArgumentInfo, IValue, string> text)
		{
			return new MessageLocalizer(new FuncLocalizer<MessageArgumentInfo, Localizer<IValue, string>>(
				argument => new FuncLocalizer<IValue, string>(value => text(argument, value))));
		}

		/// <summary>
		/// Resource sets live in the assembly that defines CommonMessages, under names that start
		/// with the Localization namespace. The name is appended after it, for example
		/// Resources.Options.Names.
		/// </summary>
		static ResourceManager Resources(string name)
		{
			return new ResourceManager("Quest.Schema.Common.Interfaces.Localization." + name, typeof(CommonMessages).Assembly);
		}

		[Fact]
		public void MessageLocalizer_FillsTheTemplateWithEachLocalizedArgument()
		{
			// Each placeholder becomes the Index of the value's last search level. Required("T")
			// gives levels ending in "T" for Obj and "T_user" for RequiredForObj, which produces
			// the expected sentence.
			var localizer = Texts((argument, value) => ((SearchLevels<string>)value.Value).LastLevel.Index);
			Assert.Equal("Object T, required for T_user, does not exist.", localizer.Localize(Required("T")));
			// A null message localizes to null instead of throwing.
			Assert.Null(localizer.Localize(null));

			// No resource set has a template for this info's name, so Localize must throw.
			var unknown = new MessageInfo(0x7F000001, "Unknown", new InfoDictionaryBase<int, MessageInfo>("Unknown"), MessageTypes.Error, ModuleInfos.Parser, ProviderPlatforms.PlatformIndependent);
			Assert.Throws<ApplicationException>(() => localizer.Localize(new Message(unknown)));
		}

		[Fact]
		public void MessageLocalizer_UsesTheTemplateNamedAfterEachRegisteredMessage_HoldingItsArguments()
		{
			// The message templates are spread over these seven resource sets.
			var templates = new[] { "ScriptParser", "Validation", "Synchronizer", "ScriptGenerator", "CompatibilityChecker", "Compare", "SourcesLoader" }
				.Select(name => Resources("Localizers.Messaging.Resources." + name)).ToArray();
			// Each placeholder is replaced by itself, so the result is the bare template.
			var localizer = Texts((argument, value) => argument.MessageReplaceName);
			// Picks the Add overload whose second parameter is generic, so it can be closed at run
			// time over each argument's value type.
			MethodInfo add = typeof(Message).GetMethods().Single(m => m.Name == "Add" && m.GetParameters()[1].ParameterType.IsGenericParameter);

			foreach (MessageInfo info in CommonMessages.Dictionary)
			{
				var message = new Message(info);
				// Every declared argument is added with a null value so the message is complete.
				// The lambda ignores values, and the type argument is the first generic argument
				// of the argument info's type.
				foreach (MessageArgumentInfo argument in info.Arguments.Values)
					add.MakeGenericMethod(argument.GetType().GetGenericArguments()[0]).Invoke(message, new object[] { argument, null });

				// The template of the LosingColumnData message is stored under the key LosingData.
				string key = info.Name == "LosingColumnData" ? "LosingData" : info.Name;
				// Single requires the key to exist in exactly one of the seven sets, so a missing
				// or duplicated template fails here.
				string template = templates.Select(resources => resources.GetString(key)).Single(text => text != null);
				// Pairing the result with the message name makes a failure report which message
				// differs.
				Assert.Equal((info.Name, template), (info.Name, localizer.Localize(message)));
				// The declared replace names and the distinct {word} placeholders of the template
				// must match as sets. Both are sorted so their order does not matter.
				Assert.Equal(info.Arguments.Values.Select(a => a.MessageReplaceName).OrderBy(n => n),
					Regex.Matches(template, @"\{\w+\}").Select(m => m.Value).Distinct().OrderBy(n => n));
			}
		}

		[Fact]
		public void MessageRecord_Text_ComesFromTheLocalizerOfItsCollection()
		{
			var record = new MessageRecord<int>(7, Required("T"));
			var records = new MessageRecordCollection<int>(2);
			records.Add(record);
			// No localizer is set on the collection yet, so reading Text throws.
			Assert.Throws<ApplicationException>(() => record.Text);

			// With argument names as the text, the placeholders show as Obj and RequiredForObj.
			records.Localizer = Texts((argument, value) => argument.Name);
			Assert.Equal("Object Obj, required for RequiredForObj, does not exist.", record.Text);

			// A new localizer replaces the text made by the previous one, also for records added later.
			records.Localizer = Texts((argument, value) => "x");
			var later = new MessageRecord<int>(8, Required("T"));
			// A record added after the localizer is set still picks up the collection's current
			// localizer.
			records.Add(later);
			Assert.Equal("Object x, required for x, does not exist.", record.Text);
			Assert.Equal(record.Text, later.Text);
		}

		/// <summary>
		/// Each value must give the text of the resource named after it (or after <paramref name="key"/>);
		/// a value without such a resource must throw.
		/// </summary>
		static void CheckNames<T>(ILocalizer<T, string> localizer, string resources, IEnumerable<T> values, Func<T, string> key = null)
		{
			// The expected text comes from the same resource set. The key defaults to the value's
			// ToString.
			ResourceManager manager = Resources("Resources." + resources);
			foreach (T value in values)
			{
				string expected = manager.GetString(key != null ? key(value) : value.ToString());
				// A missing resource entry means the localizer must reject the value with an
				// ApplicationException.
				if (expected == null)
					Assert.Throws<ApplicationException>(() => localizer.Localize(value));
				else
					Assert.Equal((value, expected), (value, localizer.Localize(value)));
			}
		}

		/// <summary>
		/// Declared values of the enum plus an undeclared one.
		/// </summary>
		static IEnumerable<T> ValuesOf<T>() where T : struct, Enum
		{
			// Enum.ToObject builds the value 99 whether or not any member has it.
			return Enum.GetValues<T>().Append((T)Enum.ToObject(typeof(T), 99));
		}

		[Fact]
		public void NameLocalizers_GiveTheResourceTextOfEachValueTheyMap()
		{
			CheckNames(new L.CommentPrintType.CommentPrintTypeResNameLocalizer(), "CommentPrintType.Names", ValuesOf<CommentPrintTypes>());
			CheckNames(new L.CommentType.CommentTypeResNameLocalizer(), "CommentType.Names", ValuesOf<CommentTypes>());
			CheckNames(new L.CompareStatus.CompareStatusNameLocalizer(), "CompareStatus.Names", ValuesOf<CompareStatuses>());
			// The overview names use Total for None, and every other status is keyed by its own
			// name.
			CheckNames(new L.CompareStatus.CompareStatusOverviewNameLocalizer(), "CompareStatus.OverviewNames", ValuesOf<CompareStatuses>(), value => value == CompareStatuses.None ? "Total" : value.ToString());
			// Resource keys drop the word Items from the value's name.
			CheckNames(new L.FolderPosition.Name.FolderPositionNameLocalizer(), "FolderPosition.Names", ValuesOf<FolderPositions>(), value => value.ToString().Replace("Items", string.Empty));
			CheckNames(new L.GridMessageType.GridMessageTypeResNameLocalizer(), "GridMessageType.Names", ValuesOf<GridMessageTypes>());
			CheckNames(new L.MappingRowState.MappingRowStateResNameLocalizer(), "MappingRowState.Names", ValuesOf<MappingRowStates>());
			// This localizer maps a bool: true reads the Required entry and false reads Custom.
			CheckNames(new L.MappingRowStatus.MappingRowStatusResNameLocalizer(), "MappingRowStatus.Names", new[] { false, true }, value => value ? "Required" : "Custom");
			CheckNames(new L.MessageType.Name.MessageTypeResNameLocalizer(), "MessageType.Names", ValuesOf<MessageTypes>());
			CheckNames(new L.NullToNotNullValueStrategy.NullToNotNullValueStrategiesNameLocalizer(), "NullToNotNullValueStrategy.Names", ValuesOf<NullToNotNullValueStrategies>());
			CheckNames(new L.PairModelDDLScriptView.PairModelDDLScriptViewNameLocalizer(), "PairModelDDLScriptView.Names", ValuesOf<PairModelDDLScriptViews>());
			var modifiers = L.SearchingTextNameModifiers.SearchingTextNameModifiersResNameLocalizer.Instance;
			// The first declared value is left out of CheckNames. None is checked separately and
			// gives an empty string rather than a resource text.
			CheckNames(modifiers, "SearchingTextNameModifiers.Names", ValuesOf<SearchingTextNameModifier>().Skip(1));
			Assert.Equal(string.Empty, modifiers.Localize(SearchingTextNameModifier.None));
			// Three predefined groups plus an ad hoc group with index -4, each keyed by its Name.
			var groups = new[] { DataGroupInfo.Type, DataGroupInfo.CompareStatus, DataGroupInfo.SyncStatus, new DataGroupInfo(-4, "Other") };
			CheckNames(new L.DataGrouping.DataGroupInfoNameLocalizer(), "DataGrouping.Names", groups, value => value.Name);

			// Depend-modifier flag values with the resource key each should use. For example, 2051
			// is 2048 plus 3 and is keyed StrongBroken.
			var depends = new Dictionary<uint, string> { { 2048, "Broken" }, { 3, "Strong" }, { 5, "Soft" }, { 16, "Property" }, { 32, "Snapshot" }, { 8, "Text" }, { 1, "None" }, { 2051, "StrongBroken" } };
			CheckNames(new L.DependModifiers.Name.DependModifierNameLocalizer(), "DependModifiers.Names", depends.Keys, value => depends[value]);
			// The tool-strip localizer reads the same keys from a separate resource set.
			CheckNames(new L.DependModifiers.Name.DependModifierToolStripNameLocalizer(), "DependModifiers.ToolStripNames", depends.Keys, value => depends[value]);
			// A dependency type is a direction, optionally with a strength, optionally broken.
			depends.Clear();
			// Each key is the sum of the three parts, and each name is their concatenation. For
			// example, 65536 + 3 + 2048 = 67587 maps to AboveStrongBroken, and 131072 + 0 + 0 maps
			// to Under. The 16 sums are distinct, so Add meets no duplicate.
			foreach (var direction in new[] { (65536u, "Above"), (131072u, "Under") })
				foreach (var strength in new[] { (0u, ""), (3u, "Strong"), (5u, "Soft"), (16u, "Property") })
					foreach (var broken in new[] { (0u, ""), (2048u, "Broken") })
						depends.Add(direction.Item1 + strength.Item1 + broken.Item1, direction.Item2 + strength.Item2 + broken.Item2);
			CheckNames(new L.DependType.DependTypeNameLocalizer(), "DependTypes.Names", depends.Keys, value => depends[value]);
			// Zero is none of the built combinations, yet it gives an empty string instead of
			// throwing.
			Assert.Equal(string.Empty, new L.DependType.DependTypeNameLocalizer().Localize(0));
		}

		[Fact]
		public void RawAndDictionaryLocalizers_GiveNamesOfValuesAndInfos()
		{
			// Raw localizers return the enum member's name unchanged.
			Assert.All(Enum.GetValues<MessageTypes>(), value => Assert.Equal(value.ToString(), new L.MessageType.Name.MessageTypeRawNameLocalizer().Localize(value)));
			Assert.All(Enum.GetValues<GridMessageTypes>(), value => Assert.Equal(value.ToString(), new L.GridMessageType.GridMessageTypeRawNameLocalizer().Localize(value)));
			Assert.All(Enum.GetValues<MappingRowStates>(), value => Assert.Equal(value.ToString(), new L.MappingRowState.MappingRowStateRawNameLocalizer().Localize(value)));

			// The TypeInfo localizer hands the type's index to the inner localizer: TypeInfo(42)
			// yields 42, which becomes "type 42".
			var types = new L.Localizers.ObjType.ObjTypeByTypeInfoNameLocalizer(new FuncLocalizer<int, string>(index => "type " + index));
			Assert.Equal("type 42", types.Localize(new Types.TypeInfo(42)));

			var modules = new L.Modules.ModuleRawNameLocalizer();
			// Module indexes are looked up in ModuleInfos. An unregistered index such as 0xFF
			// throws KeyNotFoundException.
			Assert.All(ModuleInfos.Dictionary, module => Assert.Equal(module.Name, modules.Localize(module.Index)));
			Assert.Equal("Synchronizer", modules.Localize(ModuleInfos.Indexes.Synchronizer));
			Assert.Throws<KeyNotFoundException>(() => modules.Localize(0xFF));

			// The test relies on a newly constructed OnionInfo being found by its index at once.
			// The index 0xFD was never created, so it is not found.
			var onion = new OnionInfo(0xFE, "Localized onion");
			var onions = new L.Localizers.Onions.OnionRawNameLocalizer();
			Assert.Equal("Localized onion", onions.Localize(onion.Index));
			Assert.Throws<KeyNotFoundException>(() => onions.Localize(0xFD));
		}

		[Fact]
		public void OptionLocalizers_GiveTheResourceTextOfEveryRegisteredOptionAndGroupTheyMap()
		{
			// An option's resource key joins its group name, with dots turned into underscores, to
			// the option name. For example, a group A.B with option C gives A_B_C.
			Func<int, string> key = index => CommonOptions.Dictionary[index].Group.Name.Replace('.', '_') + "_" + CommonOptions.Dictionary[index].Name;
			var options = CommonOptions.Dictionary.Select(option => option.Index).ToList();
			// Exactly 64 registered options have a name entry. The others go through the throwing
			// branch of CheckNames.
			Assert.Equal(64, options.Count(index => Resources("Resources.Options.Names").GetString(key(index)) != null));

			CheckNames(new OptionResNameLocalizer(), "Options.Names", options, key);
			CheckNames(new OptionDescriptionResNameLocalizer(), "Options.Descriptions", options, key);
			// A group's key is its name with dots replaced by underscores.
			CheckNames(new OptionsGroupResNameLocalizer(), "Options.GroupNames", OptionGroups.Dictionary.Select(group => group.Index), index => OptionGroups.Dictionary[index].Name.Replace('.', '_'));
			// Range(-71, 11) covers the indexes -71 to -61. Each must give some text, whether or
			// not it is a registered group.
			Assert.All(Enumerable.Range(-71, 11), index => Assert.NotNull(new OptionsGroupResNameLocalizer().Localize((short)index)));
		}
	}
}

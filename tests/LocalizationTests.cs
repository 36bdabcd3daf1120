using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Schema.Common.Interfaces.Localization.CommentPrintType;
using Quest.Schema.Common.Interfaces.Localization.CommentType;
using Quest.Schema.Common.Interfaces.Localization.CompareStatus;
using Quest.Schema.Common.Interfaces.Localization.DataGrouping;
using Quest.Schema.Common.Interfaces.Localization.DependModifiers.Name;
using Quest.Schema.Common.Interfaces.Localization.DependType;
using Quest.Schema.Common.Interfaces.Localization.FolderPosition.Name;
using Quest.Schema.Common.Interfaces.Localization.GridMessageType;
using Quest.Schema.Common.Interfaces.Localization.Localizers.ObjType;
using Quest.Schema.Common.Interfaces.Localization.Localizers.Onions;
using Quest.Schema.Common.Interfaces.Localization.Localizers.Options;
using Quest.Schema.Common.Interfaces.Localization.MappingRowState;
using Quest.Schema.Common.Interfaces.Localization.MappingRowStatus;
using Quest.Schema.Common.Interfaces.Localization.MessageType.Name;
using Quest.Schema.Common.Interfaces.Localization.Messaging;
using Quest.Schema.Common.Interfaces.Localization.Modules;
using Quest.Schema.Common.Interfaces.Localization.NullToNotNullValueStrategy;
using Quest.Schema.Common.Interfaces.Localization.PairModelDDLScriptView;
using Quest.Schema.Common.Interfaces.Localization.SearchingTextNameModifiers;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Scripter;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree.Search;
using TypeInfo = Quest.Schema.Common.Interfaces.Types.TypeInfo;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Shared;
using Quest.Shared.Decorators.Values;
using Quest.Shared.Dictionary;
using Quest.Shared.Localization;
using Xunit;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class LocalizationTests
	{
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

		static MessageLocalizer Texts(Func<MessageArgumentInfo, IValue, string> text)
		{
			return new MessageLocalizer(new FuncLocalizer<MessageArgumentInfo, Localizer<IValue, string>>(
				argument => new FuncLocalizer<IValue, string>(value => text(argument, value))));
		}

		static ResourceManager Resources(string name)
		{
			return new ResourceManager("Quest.Schema.Common.Interfaces.Localization." + name, typeof(CommonMessages).Assembly);
		}

		static SearchLevels<string> Levels(string name)
		{
			return new SearchLevels<string>(1, new SearchLevel<string>("dbo", 0x8001), new SearchLevel<string>(name, 0xC000));
		}

		static Message RequiredObjectNotExists()
		{
			var message = new Message(CommonMessages.Synchronizer.RequiredObjectNotExists);
			message.Add(CommonMsgArguments.Obj, Levels("T"));
			message.Add(CommonMsgArguments.RequiredForObj, Levels("V"));
			return message;
		}

		#region Message text

		[Fact]
		public void MessageLocalizer_FillsTheTemplateWithEachLocalizedArgument()
		{
			var localizer = Texts((argument, value) => ((SearchLevels<string>)value.Value).LastLevel.Index);

			Assert.Equal("Object T, required for V, does not exist.", localizer.Localize(RequiredObjectNotExists()));
			Assert.Null(localizer.Localize(null));

			var unknown = new MessageInfo(0x7F000001, "Unknown", new InfoDictionaryBase<int, MessageInfo>("Unknown"), MessageTypes.Error, ModuleInfos.Parser, ProviderPlatforms.PlatformIndependent);
			Assert.Throws<ApplicationException>(() => localizer.Localize(new Message(unknown)));
		}

		[Fact]
		public void MessageLocalizer_UsesTheTemplateNamedAfterEachRegisteredMessage_HoldingItsArguments()
		{
			var templates = new[] { "ScriptParser", "Validation", "Synchronizer", "ScriptGenerator", "CompatibilityChecker", "Compare", "SourcesLoader" }
				.Select(name => Resources("Localizers.Messaging.Resources." + name)).ToArray();
			// Each placeholder is replaced by itself, so the result is the bare template.
			var localizer = Texts((argument, value) => argument.MessageReplaceName);
			MethodInfo add = typeof(Message).GetMethods().Single(m => m.Name == "Add" && m.GetParameters()[1].ParameterType.IsGenericParameter);

			foreach (MessageInfo info in CommonMessages.Dictionary)
			{
				var message = new Message(info);
				foreach (MessageArgumentInfo argument in info.Arguments.Values)
				{
					add.MakeGenericMethod(argument.GetType().GetGenericArguments()[0]).Invoke(message, new object[] { argument, null });
				}

				string key = info.Name == "LosingColumnData" ? "LosingData" : info.Name;
				string template = templates.Select(resources => resources.GetString(key)).Single(text => text != null);
				Assert.Equal((info.Name, template), (info.Name, localizer.Localize(message)));
				Assert.Equal(info.Arguments.Values.Select(a => a.MessageReplaceName).OrderBy(n => n),
					Regex.Matches(template, @"\{\w+\}").Select(m => m.Value).Distinct().OrderBy(n => n));
			}
		}

		[Fact]
		public void MessageRecord_Text_ComesFromTheLocalizerOfItsCollection()
		{
			var record = new MessageRecord<int>(7, RequiredObjectNotExists());
			var records = new MessageRecordCollection<int>(2);
			records.Add(record);
			Assert.False(record.Localized);
			Assert.Throws<ApplicationException>(() => record.Text);

			records.Localizer = Texts((argument, value) => argument.Name);
			Assert.Equal("Object Obj, required for RequiredForObj, does not exist.", record.Text);

			// A new localizer replaces the text made by the previous one, also for records added later.
			records.Localizer = Texts((argument, value) => "x");
			var later = new MessageRecord<int>(8, RequiredObjectNotExists());
			records.Add(later);
			Assert.Equal("Object x, required for x, does not exist.", record.Text);
			Assert.Equal(record.Text, later.Text);
		}

		#endregion

		#region Display names

		/// <summary>
		/// Each value must give the text of the resource named after it (or <paramref name="key"/>);
		/// a value without such a resource must throw.
		/// </summary>
		static void CheckNames<T>(ILocalizer<T, string> localizer, string resources, IEnumerable<T> values, Func<T, string> key = null)
		{
			ResourceManager manager = Resources("Resources." + resources);
			foreach (T value in values)
			{
				string expected = manager.GetString(key != null ? key(value) : value.ToString());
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
			return Enum.GetValues<T>().Append((T)Enum.ToObject(typeof(T), 99));
		}

		static readonly Dictionary<uint, string> Modifiers = new Dictionary<uint, string>
		{
			{ 2048, "Broken" }, { 3, "Strong" }, { 5, "Soft" }, { 16, "Property" }, { 32, "Snapshot" }, { 8, "Text" }, { 1, "None" }, { 2051, "StrongBroken" },
		};

		[Fact]
		public void NameLocalizers_GiveTheResourceTextOfEachValueTheyMap()
		{
			CheckNames(new CommentPrintTypeResNameLocalizer(), "CommentPrintType.Names", ValuesOf<CommentPrintTypes>());
			CheckNames(new CommentTypeResNameLocalizer(), "CommentType.Names", ValuesOf<CommentTypes>());
			CheckNames(new CompareStatusNameLocalizer(), "CompareStatus.Names", ValuesOf<CompareStatuses>());
			CheckNames(new CompareStatusOverviewNameLocalizer(), "CompareStatus.OverviewNames", ValuesOf<CompareStatuses>(), value => value == CompareStatuses.None ? "Total" : value.ToString());
			CheckNames(new FolderPositionNameLocalizer(), "FolderPosition.Names", ValuesOf<FolderPositions>(), value => value.ToString().Replace("Items", string.Empty));
			CheckNames(new GridMessageTypeResNameLocalizer(), "GridMessageType.Names", ValuesOf<GridMessageTypes>());
			CheckNames(new MappingRowStateResNameLocalizer(), "MappingRowState.Names", ValuesOf<MappingRowStates>());
			CheckNames(new MappingRowStatusResNameLocalizer(), "MappingRowStatus.Names", new[] { false, true }, value => value ? "Required" : "Custom");
			CheckNames(new MessageTypeResNameLocalizer(), "MessageType.Names", ValuesOf<MessageTypes>());
			CheckNames(new NullToNotNullValueStrategiesNameLocalizer(), "NullToNotNullValueStrategy.Names", ValuesOf<NullToNotNullValueStrategies>());
			CheckNames(new PairModelDDLScriptViewNameLocalizer(), "PairModelDDLScriptView.Names", ValuesOf<PairModelDDLScriptViews>());
			CheckNames(SearchingTextNameModifiersResNameLocalizer.Instance, "SearchingTextNameModifiers.Names", ValuesOf<SearchingTextNameModifier>().Skip(1));
			Assert.Equal(string.Empty, SearchingTextNameModifiersResNameLocalizer.Instance.Localize(SearchingTextNameModifier.None));
			CheckNames(new DataGroupInfoNameLocalizer(), "DataGrouping.Names", new[] { DataGroupInfo.Type, DataGroupInfo.CompareStatus, DataGroupInfo.SyncStatus, new DataGroupInfo(-4, "Other") }, value => value.Name);
			CheckNames(new DependModifierNameLocalizer(), "DependModifiers.Names", Modifiers.Keys, value => Modifiers[value]);
			CheckNames(new DependModifierToolStripNameLocalizer(), "DependModifiers.ToolStripNames", Modifiers.Keys, value => Modifiers[value]);

			// A dependency type is a direction, optionally with a strength, optionally broken.
			var types = new Dictionary<uint, string>();
			foreach (var direction in new[] { (65536u, "Above"), (131072u, "Under") })
				foreach (var strength in new[] { (0u, ""), (3u, "Strong"), (5u, "Soft"), (16u, "Property") })
					foreach (var broken in new[] { (0u, ""), (2048u, "Broken") })
						types.Add(direction.Item1 + strength.Item1 + broken.Item1, direction.Item2 + strength.Item2 + broken.Item2);
			CheckNames(new DependTypeNameLocalizer(), "DependTypes.Names", types.Keys, value => types[value]);
			Assert.Equal(string.Empty, new DependTypeNameLocalizer().Localize(0));
		}

		[Fact]
		public void RawAndDictionaryLocalizers_GiveNamesOfValuesAndInfos()
		{
			Assert.All(Enum.GetValues<MessageTypes>(), value => Assert.Equal(value.ToString(), new MessageTypeRawNameLocalizer().Localize(value)));
			Assert.All(Enum.GetValues<GridMessageTypes>(), value => Assert.Equal(value.ToString(), new GridMessageTypeRawNameLocalizer().Localize(value)));
			Assert.All(Enum.GetValues<MappingRowStates>(), value => Assert.Equal(value.ToString(), new MappingRowStateRawNameLocalizer().Localize(value)));

			var types = new ObjTypeByTypeInfoNameLocalizer(new FuncLocalizer<int, string>(index => "type " + index));
			Assert.Equal("type 42", types.Localize(new TypeInfo(42)));

			var modules = new ModuleRawNameLocalizer();
			Assert.All(ModuleInfos.Dictionary, module => Assert.Equal(module.Name, modules.Localize(module.Index)));
			Assert.Equal("Synchronizer", modules.Localize(ModuleInfos.Indexes.Synchronizer));
			Assert.Throws<KeyNotFoundException>(() => modules.Localize(0xFF));

			var onion = new OnionInfo(0xFE, "Localized onion");
			var onions = new OnionRawNameLocalizer();
			Assert.Equal("Localized onion", onions.Localize(onion.Index));
			Assert.Throws<KeyNotFoundException>(() => onions.Localize(0xFD));
		}

		#endregion

		#region Option names

		[Fact]
		public void OptionLocalizers_GiveTheResourceTextsOfEveryRegisteredOptionTheyMap()
		{
			ResourceManager names = Resources("Resources.Options.Names");
			ResourceManager descriptions = Resources("Resources.Options.Descriptions");
			var nameLocalizer = new OptionResNameLocalizer();
			var descriptionLocalizer = new OptionDescriptionResNameLocalizer();
			int mapped = 0;

			foreach (OptionInfo option in CommonOptions.Dictionary)
			{
				string key = option.Group.Name.Replace('.', '_') + "_" + option.Name;
				string name = names.GetString(key);
				if (name == null)
				{
					Assert.Throws<ApplicationException>(() => nameLocalizer.Localize(option.Index));
					Assert.Throws<ApplicationException>(() => descriptionLocalizer.Localize(option.Index));
					continue;
				}

				Assert.Equal((key, name), (key, nameLocalizer.Localize(option.Index)));
				Assert.Equal((key, descriptions.GetString(key)), (key, descriptionLocalizer.Localize(option.Index)));
				mapped++;
			}

			Assert.Equal(64, mapped);
		}

		[Fact]
		public void OptionsGroupLocalizer_GivesTheResourceTextOfEveryRegisteredGroupItMaps()
		{
			ResourceManager names = Resources("Resources.Options.GroupNames");
			var localizer = new OptionsGroupResNameLocalizer();

			foreach (OptionGroupInfo group in OptionGroups.Dictionary)
			{
				string key = group.Name.Replace('.', '_');
				string name = names.GetString(key);
				if (name == null)
				{
					Assert.Throws<ApplicationException>(() => localizer.Localize(group.Index));
				}
				else
				{
					Assert.Equal((key, name), (key, localizer.Localize(group.Index)));
				}
			}
		}

		#endregion

		[Fact]
		public void PropertiesResources_GivesItsStrings()
		{
			var properties = typeof(Properties.Resources).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.PropertyType == typeof(string)).ToList();
			Assert.NotEmpty(properties);
			Assert.All(properties, property =>
			{
				var text = (string)property.GetValue(null);
				Assert.False(string.IsNullOrEmpty(text), property.Name);
				Assert.Equal(Properties.Resources.ResourceManager.GetString(property.Name), text);
			});
		}
	}
}

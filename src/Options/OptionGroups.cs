using Quest.Shared;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Options
{
	/// <summary>
	/// The option groups of platform <see cref="ProviderPlatforms.All"/>, which
	/// <see cref="CommonOptions"/> declares its options in.
	/// </summary>
	public static class OptionGroups
	{
		/// <summary>
		/// Every group below, by index. Its initializer runs before the static constructor, so it
		/// exists before any group registers.
		/// </summary>
		public static readonly InfoDictionaryBase<short, OptionGroupInfo> Dictionary = new InfoDictionaryBase<short, OptionGroupInfo>("Common Option Groups");

		/// <summary>
		/// Fills <see cref="Dictionary"/> with every group, then registers the
		/// <see cref="OptionsService"/> of platform <see cref="ProviderPlatforms.All"/>, so common
		/// options and groups can be resolved by index (as their formatters do) once any of them is
		/// used. The service reaches <see cref="CommonOptions.Dictionary"/> only when first asked,
		/// because the option groups of <see cref="CommonOptions"/> read the groups here while they
		/// are being initialized.
		/// </summary>
		static OptionGroups()
		{
			OptionGroups.Snapshot.Initialize();
			OptionGroups.Script.Initialize();
			OptionGroups.Model.Initialize();
			OptionGroups.Module.Initialize();
			OptionGroups.CommonOperations.Initialize();
			GlobalServices.Register(ProviderPlatforms.All, new OptionsService(ProviderPlatforms.All, () => CommonOptions.Dictionary, OptionGroups.Dictionary));
		}

		/// <summary>
		/// Runs the static constructor, which registers the groups and the service of
		/// <see cref="ProviderPlatforms.All"/>.
		/// </summary>
		internal static void Initialize()
		{
		}

		private static OptionGroupInfo Create(short index, string name)
		{
			return new OptionGroupInfo(index, OptionGroups.Dictionary, name, ProviderPlatforms.All);
		}

		/// <summary>
		/// Groups of snapshot loading and of the snapshot header.
		/// </summary>
		public static class Snapshot
		{
			static Snapshot()
			{
				DefaultInstance = OptionGroups.Create(-1, "Snapshot.DefaultInstance");
				Load = OptionGroups.Create(-2, "Snapshot.Load");
				LoadExtra = OptionGroups.Create(-3, "Snapshot.LoadExtra");
				Header = OptionGroups.Create(-4, "Snapshot.Header");
			}

			internal static void Initialize()
			{
			}

			public static readonly OptionGroupInfo DefaultInstance;
			public static readonly OptionGroupInfo Load;
			public static readonly OptionGroupInfo LoadExtra;
			public static readonly OptionGroupInfo Header;
		}

		/// <summary>
		/// Groups of script generation and parsing.
		/// </summary>
		public static class Script
		{
			static Script()
			{
				ObjectToAction = OptionGroups.Create(-30, "Script.ObjectToAction");
				Generator = OptionGroups.Create(-31, "Script.Generator");
				Parser = OptionGroups.Create(-32, "Script.Parser");
			}

			internal static void Initialize()
			{
			}

			public static readonly OptionGroupInfo ObjectToAction;
			public static readonly OptionGroupInfo Generator;
			public static readonly OptionGroupInfo Parser;
		}

		/// <summary>
		/// Groups of model loading, synchronization and scripting.
		/// </summary>
		public static class Model
		{
			static Model()
			{
				Load = OptionGroups.Create(-10, "Model.Load");
				Sync = OptionGroups.Create(-12, "Model.Sync");
				CompatibilityChecker = OptionGroups.Create(-13, "Model.CompatibilityChecker");
				DDLScripting = OptionGroups.Create(-14, "Model.DDLScripting");
				Normalization = OptionGroups.Create(-16, "Model.Normalization");
			}

			internal static void Initialize()
			{
			}

			public static readonly OptionGroupInfo Load;
			public static readonly OptionGroupInfo Sync;
			public static readonly OptionGroupInfo CompatibilityChecker;
			public static readonly OptionGroupInfo DDLScripting;
			public static readonly OptionGroupInfo Normalization;
		}

		/// <summary>
		/// Groups of the modules' own settings.
		/// </summary>
		public static class Module
		{
			static Module()
			{
				DDLScripting = OptionGroups.Create(-61, "Module.DDLScripting");
				ModelDepends = OptionGroups.Create(-62, "Module.ModelDepends");
				ScriptGenerator = OptionGroups.Create(-64, "Module.ScriptGenerator");
				SourcesLoader = OptionGroups.Create(-65, "Module.SourcesLoader");
				ActionFilter = OptionGroups.Create(-66, "Module.ActionFilter");
				DirectSet = OptionGroups.Create(-67, "Module.DirectSet");
				ObjectToAction = OptionGroups.Create(-71, "Module.ObjectToAction");
				PairModelDepends = OptionGroups.Create(-63, "Module.PairModelDepends");
			}

			internal static void Initialize()
			{
			}

			public static readonly OptionGroupInfo DDLScripting;
			public static readonly OptionGroupInfo ModelDepends;
			public static readonly OptionGroupInfo ScriptGenerator;
			public static readonly OptionGroupInfo SourcesLoader;
			public static readonly OptionGroupInfo ActionFilter;
			public static readonly OptionGroupInfo DirectSet;
			public static readonly OptionGroupInfo ObjectToAction;
			public static readonly OptionGroupInfo PairModelDepends;
		}

		/// <summary>
		/// Groups of operations every platform offers.
		/// </summary>
		public static class CommonOperations
		{
			static CommonOperations()
			{
				RecreateSchema = OptionGroups.Create(-91, "CommonOperations.RecreateSchema");
				RunScript = OptionGroups.Create(-92, "CommonOperations.RunScript");
			}

			internal static void Initialize()
			{
			}

			public static readonly OptionGroupInfo RecreateSchema;
			public static readonly OptionGroupInfo RunScript;
		}
	}
}

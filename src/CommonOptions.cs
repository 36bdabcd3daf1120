/*
 * Registers a catalogue of typed options. Each one is an OptionInfo keyed by one of the negative
 * integer constants in Indexes and held in the shared CommonOptions.Dictionary. The static
 * constructor visits twenty option groups in a fixed order. For each group it raises
 * Dictionary.SuspendAliases, then calls the group's empty Initialize, which makes that group's
 * static constructor run, create its options through the Create overloads and lower the counter
 * again. After the last group, InitializeAliases links four pairs of options that sit in different
 * groups. Every Create overload ends in an OptionInfo bound to ProviderPlatforms.All and the
 * shared dictionary, with null in place of any comparer, formatter, copy or start-initialization
 * function the caller omits.
 */
using System;
using System.Collections.Generic;

using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.Model.Pair.Single.Mapping;
using Quest.Schema.Common.Interfaces.ObjectToAction;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.Scripter;
using Quest.Schema.Common.Interfaces.Scripting;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Sources;
using Quest.Schema.Common.Interfaces.Tree.Search;

using Quest.Shared;
using Quest.Shared.Data;
using Quest.Shared.Processing.Threading;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces
{
	/// <summary>
	/// Abstract root with a protected constructor; all of its useful members are static and reached
	/// as CommonOptions.Group.Sub.Option. The nested group classes call the protected and internal
	/// helpers below, and the static constructor here makes every visited group register before any
	/// alias is set.
	/// </summary>
	public abstract class CommonOptions
	{
		/// <summary>
		/// Index constants for every option, grouped like the option classes but in separate number
		/// bands: Snapshot from -1 to -105, Script from -201 to -602, Model from -10801 to -11601,
		/// Module from -21601 to -23004, and CommonOperations at -32001 and -32002. Every value is
		/// distinct across all bands. Option names repeat between groups (LoadType, DropIfExists,
		/// CreateNotSupportedPropertyMessages), so only the index and the owning group differ
		/// between such options. Give any new constant a value no other constant uses.
		/// </summary>
		public abstract class Indexes
		{
#pragma warning disable 1591
			public abstract class Snapshot
			{
				public abstract class Load
				{
					public const int LoadType = -1;
					public const int GranularLoadObjects = -2;
				}
				/// <summary>
				/// Header.LoadType (-51) is later aliased to Load.LoadType (-1), so these two
				/// constants name linked options even though they sit in different sub-bands.
				/// </summary>
				public abstract class Header
				{
					public const int LoadType = -51;
					public const int DataCreated = -52;
					public const int ProductName = -53;
					public const int ProductVersion = -54;
					public const int CreatedBy = -55;
					public const int Description = -56;
				}
				public abstract class LoadExtra
				{
                    public const int ExcludeObjectBodies = -102;
                    public const int ExcludeDatabasePrincipals = -103;
					public const int ExcludeServerPrincipals = -104;
                    public const int ExcludePermissions = -105;
				}
			}
			public abstract class Script
			{
				public abstract class ObjectToAction
				{
					public const int CreateNotSupportedPropertyMessages = -201;
					public const int CheckObjectExists = -202;
					public const int DropIfExists = -203;
					public const int PrintObjectHeader = -204;
					public const int ObjectHeaderTemplate = -205;
					public const int ObjectHeaderCommentType = -206;
					public const int IncludePropertyDefaults = -207;
				}
				public abstract class Generator
				{
					public const int PrintDefaults = -401;
					public const int AutoDelimiters = -402;
					public const int GenerateActionHeaders = -403;
					public const int CommentPrintType = -404;
					public const int Delimiter = -405;
				}
				public abstract class Parser
				{
					public const int Mode = -601;
					public const int TextStorage = -602;
				}
			}
			public abstract class Model
			{
				public abstract class Load
				{
					public const int LoadDepends = -10801;
					public const int StoreInMemory = -10802;
					public const int Merge = -10803;
				}
				public abstract class Sync
				{
					public const int PrintScriptHeader = -11001;
					public const int ScriptHeaderProductName = -11002;
					public const int GenerationFilePath = -11003;
					public const int IncludeDependentObjects = -11004;
					public const int GenerationFileDirectory = -11005;
					public const int GenerationFileName = -11006;
					public const int Encoding = -11007;
				}
				/// <summary>
				/// The first, second and fourth constants here back Model.DDLScripting options that
				/// are aliased to the Script.ObjectToAction options at -204, -203 and -207.
				/// </summary>
				public abstract class DDLScripting
				{
					public const int PrintObjectHeaders = -11401;
					public const int DropIfExists = -11402;
					public const int IncludeDependObjects = -11403;
					public const int IncludePropertyDefaults = -11404;
					public const int OnlyDepends = -11405;
				}
				public static class CompatibilityChecker
				{
					public const int CreateNotSupportedPropertyMessages = -11201;
					public const int CreateNotSupportedObjectMessages = -11202;
				}
                public static class Normalization
                {
                    public const int IgnoreList = -11601;
                }
            }
			public abstract class Module
			{
				public abstract class ActionFilter
				{
					public const int FilteredActionIndexes = -21601;
				}
				/// <summary>
				/// Contiguous from -21800 to -21813, with a blank line between sub-sets. Each
				/// constant has a matching option in Module.DirectSet, and all of those options are
				/// created with a null default.
				/// </summary>
				public abstract class DirectSet
				{
					public const int Actions = -21800;
					public const int ActionMessages = -21801;
					public const int ScriptContainer = -21802;
					public const int SpecConditions = -21803;
					public const int ActionModes = -21804;
					public const int Divisor = -21805;

					public const int Sources = -21806;
					public const int SnapshotLoadOptions = -21807;
					public const int ModelLoadOptions = -21808;

					public const int Models = -21809;
					public const int MappingTable = -21810;
					public const int PairModel = -21811;

					public const int SelectedObjects = -21812;
					public const int ObjectMessages = -21813;
				}
				public static class DDLScripting
				{
					public const int UserOptions = -22401;
					public const int ModelSlotNumber = -22402;
				}
                /// <summary>
                /// Consumed by the Module.Depends option class, whose group is
                /// OptionGroups.Module.ModelDepends, so the index class and the option class have
                /// different names.
                /// </summary>
                public static class ModelDepends
                {
                    public const int Options = -22601;
                    public const int ModelSlotNumber = -22602;
                    public const int CalculateDependsForAllAtOnce = -22603;
                }
                public static class ObjectToAction
                {
                    public const int Divisor = -23001;
                    public const int Mode = -23002;
                    public const int Context = -23003;
                    public const int ScriptRunner = -23004;
                }
                /// <summary>
                /// Numbered -22801, between the ModelDepends (-226xx) and ObjectToAction (-230xx)
                /// bands; the order of classes here does not follow numeric order.
                /// </summary>
                public static class PairModelDepends
                {
                    public const int CalculateDependsForAllAtOnce = -22801;
                }
                public static class ScriptGenerator
                {
                    public const int Options = -22001;
                    public const int DiagnosticActionId = -22002;
                }
                public static class SourcesLoader
                {
                    public const int ThreadingOptions = -22201;
                    public const int NeedMerge = -22202;
                    public const int Options = -22203;
                }
            }
			public abstract class CommonOperations
			{
				/// <summary>
				/// Reserves no indexes; the matching option class below creates no options.
				/// </summary>
				public abstract class RecreateSchema
				{
				}
				public abstract class RunScript
				{
					public const int IgnoreInvalidObjects = -32001;
					public const int UseTransaction = -32002;
				}
			}
#pragma warning restore 1591
		}
		/// <summary>
		/// Shared registry for every option created here. As a static field initializer it is
		/// assigned before the static constructor body runs, so it already exists when the first
		/// group's static constructor calls Create.
		/// </summary>
		public static readonly OptionInfoDictionary Dictionary = new OptionInfoDictionary("Common Options");
		/// <summary>
		/// Each pair of lines raises SuspendAliases by one and then triggers one group, and that
		/// group's static constructor lowers it by one as its last step. When each group is first
		/// initialized by these calls, the counter therefore returns to its starting value before
		/// InitializeAliases runs.
		/// </summary>
		static CommonOptions()
		{
			CommonOptions.Dictionary.SuspendAliases++;
			// Initialize is empty. Calling it is enough because a class with an explicit static
			// constructor runs that constructor just before its first static member is used.
			CommonOptions.Snapshot.Header.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Snapshot.Load.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Snapshot.LoadExtra.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Model.Load.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Model.Sync.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Model.CompatibilityChecker.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Model.DDLScripting.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Model.Normalization.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Script.ObjectToAction.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Script.Generator.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Script.Parser.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Module.DDLScripting.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Module.ScriptGenerator.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Module.SourcesLoader.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Module.ActionFilter.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Module.DirectSet.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Module.Depends.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Module.PairModelDepends.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			CommonOptions.Module.ObjectToAction.Initialize();
			CommonOptions.Dictionary.SuspendAliases++;
			// RunScript is the last group visited. CommonOperations.RecreateSchema is never
			// visited, and it has no static constructor that would lower the counter.
			CommonOptions.CommonOperations.RunScript.Initialize();
			// Runs after every visited group has created its options, so each option field read
			// inside the lambda is already assigned.
			CommonOptions.Dictionary.InitializeAliases(_aliasDict =>
			{
				// Links the two SnapshotLoadTypes options. Their own defaults differ:
				// Load.LoadType's lambda returns FullLoad, while Header.LoadType uses new
				// SnapshotLoadTypes(), the enum's zero value.
				_aliasDict.AddAlias<SnapshotLoadTypes>(CommonOptions.Snapshot.Load.LoadType, CommonOptions.Snapshot.Header.LoadType);
				// Links the bool header flags of script generation and model DDL scripting. On
				// their own, Script.ObjectToAction.PrintObjectHeader defaults to false (new
				// bool()), while Model.DDLScripting.PrintObjectHeaders defaults to true through
				// CommonOptions.True.
				_aliasDict.AddAlias<bool>(CommonOptions.Script.ObjectToAction.PrintObjectHeader, CommonOptions.Model.DDLScripting.PrintObjectHeaders);
				// Same pairing for DropIfExists: false by default on the Script side and true on
				// the Model side.
				_aliasDict.AddAlias<bool>(CommonOptions.Script.ObjectToAction.DropIfExists, CommonOptions.Model.DDLScripting.DropIfExists);
				// IncludePropertyDefaults defaults to true on both sides, so this pair starts out
				// with equal defaults.
				_aliasDict.AddAlias<bool>(CommonOptions.Script.ObjectToAction.IncludePropertyDefaults, CommonOptions.Model.DDLScripting.IncludePropertyDefaults);
			});
		}

		/// <summary>
		/// Platform-independent default function that ignores its argument. It is passed as the
		/// method group CommonOptions.True wherever a bool option should start as true.
		/// </summary>
		protected static bool True(ProviderPlatforms platform)
		{
			return true;
		}
	    /// <summary>
	    /// Counterpart returning false. It is used where a false default is spelled out
	    /// (OnlyDepends, UseTransaction, IgnoreInvalidObjects) instead of coming from new bool().
	    /// </summary>
	    protected static bool False(ProviderPlatforms platform)
	    {
	        return false;
	    }

	    /// <summary>
	    /// Default for types with a parameterless constructor: false for bool, null for int?, the
	    /// zero value for an enum and an empty List&lt;T&gt;. For reference types a new instance is
	    /// built on every call, so options of such types don't share one default object.
	    /// </summary>
	    protected static T DefaultMethod<T>(ProviderPlatforms platform) where T : new()
		{
			return new T();
		}

		/// <summary>
		/// Builds a default function for an OptionsStorage option. The OptionsService is looked up
		/// through GlobalServices for the requested platform each time the function runs, not when
		/// it is built, and is asked for the options of the captured group.
		/// </summary>
		protected static Func<ProviderPlatforms, OptionsStorage> DefaultMethod(OptionGroupInfo optionsGroup)
		{
			return (ProviderPlatforms platform) =>
			{
				return GlobalServices.Get<OptionsService>(platform).GetOptions(optionsGroup);
			};
		}

	    /// <summary>
	    /// string has no parameterless constructor, so it can't use DefaultMethod&lt;T&gt;. String
	    /// options created without a default function get null from here.
	    /// </summary>
	    protected static string StringDefaultMethod(ProviderPlatforms platform)
	    {
	        return null;
	    }
    
        /// <summary>
        /// Shortest form for types with a parameterless constructor, with DefaultMethod&lt;T&gt; as
        /// the default. For example, Create&lt;bool&gt; for ExcludeObjectBodies starts as false,
        /// and Create&lt;List&lt;SearchLevels&lt;string&gt;&gt;&gt; for IgnoreList starts as an
        /// empty list.
        /// </summary>
        internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group) where T : new()
		{
			return CommonOptions.Create<T>(index, name, group, DefaultMethod<T>);
		}
	    /// <summary>
	    /// A call such as Create(index, name, group) with no type argument can't infer T for the
	    /// generic forms, so it resolves here. Description, ScriptHeaderProductName and
	    /// GenerationFilePath therefore default to null.
	    /// </summary>
	    internal static OptionInfo<string> Create(int index, string name, OptionGroupInfo group)
	    {
	        return CommonOptions.Create(index, name, group, StringDefaultMethod);
	    }
        /// <summary>
        /// The caller supplies the default function. No comparer, formatter, copy or
        /// start-initialization function is attached, and OptionConfig.None is used.
        /// </summary>
        internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, Func<ProviderPlatforms, T> defaultMethod)
		{
			return CommonOptions.Create<T>(index, name, group, defaultMethod, OptionConfig.None);
		}
		/// <summary>
		/// Same, with an explicit OptionConfig; the DirectSet options pass
		/// OptionConfig.AlwaysAddValue through here. The positional nulls are the comparer,
		/// formatter, copy method and start-initialization method of the last overload.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, Func<ProviderPlatforms, T> defaultMethod, OptionConfig config)
		{
			return CommonOptions.Create(index, name, group, null, null, defaultMethod, null, null, config);
		}
		/// <summary>
		/// Comparer only; the default comes from T's parameterless constructor.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, IEqualityComparer<T> comparer) where T : new()
		{
			return CommonOptions.Create<T>(index, name, group, comparer, DefaultMethod<T>);
		}
		/// <summary>
		/// Comparer plus an explicit default. It forwards with a null formatter to the six-argument
		/// overload, which builds the OptionInfo.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, IEqualityComparer<T> comparer, Func<ProviderPlatforms, T> defaultMethod)
		{
			return CommonOptions.Create(index, name, group, comparer, null, defaultMethod);
		}
		/// <summary>
		/// Formatter only; the default comes from new T().
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, Formatter<T> formatter) where T : new()
		{
			return CommonOptions.Create<T>(index, name, group, formatter, DefaultMethod<T>);
		}
		/// <summary>
		/// Formatter plus an explicit default, with a null comparer.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, Formatter<T> formatter, Func<ProviderPlatforms, T> defaultMethod)
		{
			return CommonOptions.Create(index, name, group, null, formatter, defaultMethod);
		}
		/// <summary>
		/// Both comparer and formatter; the default comes from new T().
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, IEqualityComparer<T> comparer, Formatter<T> formatter) where T : new()
		{
			return CommonOptions.Create<T>(index, name, group, comparer, formatter, DefaultMethod<T>);
		}
		/// <summary>
		/// Builds the option with no copy or start-initialization function and no config argument.
		/// The constructor takes the formatter before the comparer, which is the reverse of this
		/// method's parameter order.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, IEqualityComparer<T> comparer, Formatter<T> formatter, Func<ProviderPlatforms, T> defaultMethod)
		{
			return new OptionInfo<T>(index, name, CommonOptions.Dictionary, ProviderPlatforms.All, formatter, comparer, group, defaultMethod, null, null);
		}
		/// <summary>
		/// Formatter, default and start-initialization function, with a null comparer.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, Formatter<T> formatter, Func<ProviderPlatforms, T> defaultMethod, Func<ProviderPlatforms, T> startInitializationMethod)
		{
			return CommonOptions.Create(index, name, group, null, formatter, defaultMethod, startInitializationMethod);
		}
		/// <summary>
		/// Forwards with a null copy method to the eight-argument overload.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, IEqualityComparer<T> comparer, Formatter<T> formatter, Func<ProviderPlatforms, T> defaultMethod, Func<ProviderPlatforms, T> startInitializationMethod)
		{
			return CommonOptions.Create<T>(index, name, group, comparer, formatter, defaultMethod, null, startInitializationMethod);
		}
		/// <summary>
		/// Comparer and copy method only. The default function passed on is null, so no
		/// default-value function is attached.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, IEqualityComparer<T> comparer, Func<T, T> copyMethod)
		{
			return CommonOptions.Create(index, name, group, comparer, null, null, copyMethod, null);
		}
		/// <summary>
		/// Default plus start-initialization function, both taking a platform. The next overload
		/// has the same shape, and the compiler picks between them by the second lambda. For
		/// example, DataCreated's (ProviderPlatforms p_platform) =&gt; DateTime.Now declares a
		/// ProviderPlatforms parameter, so it can only be the start-initialization function.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, Func<ProviderPlatforms, T> defaultMethod, Func<ProviderPlatforms, T> startInitializationMethod)
		{
			return new OptionInfo<T>(index, name, CommonOptions.Dictionary, ProviderPlatforms.All, null, null, group, defaultMethod, null, startInitializationMethod);
		}
		/// <summary>
		/// Default plus copy method. GranularLoadObjects lands here because its second lambda
		/// passes its argument to new List&lt;GranularLoadSearchObj&gt;(...). That constructor
		/// accepts the original list but not a ProviderPlatforms value, so the lambda fits only
		/// Func&lt;T, T&gt;.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, Func<ProviderPlatforms, T> defaultMethod, Func<T, T> copyMethod)
		{
			return new OptionInfo<T>(index, name, CommonOptions.Dictionary, ProviderPlatforms.All, null, null, group, defaultMethod, copyMethod, null);
		}
		/// <summary>
		/// Adds OptionConfig.None and forwards the full argument list.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, IEqualityComparer<T> comparer, Formatter<T> formatter, Func<ProviderPlatforms, T> defaultMethod, Func<T, T> copyMethod, Func<ProviderPlatforms, T> startInitializationMethod)
		{
			return CommonOptions.Create<T>(index, name, group, comparer, formatter, defaultMethod, copyMethod, startInitializationMethod, OptionConfig.None);
		}
		/// <summary>
		/// The only path that hands a config to OptionInfo. Every other overload either ends up
		/// here or calls the ten-argument constructor directly.
		/// </summary>
		internal static OptionInfo<T> Create<T>(int index, string name, OptionGroupInfo group, IEqualityComparer<T> comparer, Formatter<T> formatter, Func<ProviderPlatforms, T> defaultMethod, Func<T, T> copyMethod, Func<ProviderPlatforms, T> startInitializationMethod, OptionConfig config)
		{
			return new OptionInfo<T>(index, name, CommonOptions.Dictionary, ProviderPlatforms.All, formatter, comparer, group, defaultMethod, copyMethod, startInitializationMethod, config);
		}

		/// <summary>
		/// Protected, so CommonOptions can be derived from but not created directly; none of its
		/// members need an instance.
		/// </summary>
		protected CommonOptions()
		{
		}
		
		/// <summary>
		/// Container for the snapshot option groups; like the other top-level containers, it holds
		/// no options itself.
		/// </summary>
		public abstract class Snapshot
		{
			protected Snapshot()
			{
			}

			public abstract class Load
			{
				/// <summary>
				/// The group that every option in Load is registered under; it is protected so
				/// derived classes can read it.
				/// </summary>
				protected static readonly OptionGroupInfo ms_group;

				/// <summary>
				/// Assigns ms_group first because each Create call below reads it. The first Create
				/// call also runs CommonOptions' own static constructor if it hasn't run yet, since
				/// Create is a static member of that class.
				/// </summary>
				static Load()
				{
					CommonOptions.Snapshot.Load.ms_group = OptionGroups.Snapshot.Load;
					// The platform lambda supplies FullLoad as the default for any platform.
					CommonOptions.Snapshot.Load.LoadType = CommonOptions.Create<SnapshotLoadTypes>(CommonOptions.Indexes.Snapshot.Load.LoadType, "LoadType", CommonOptions.Snapshot.Load.ms_group, p_platform => SnapshotLoadTypes.FullLoad);
					// Null by default, so no list exists until one is set. The copy lambda builds
					// a new list holding the same elements as the original.
					CommonOptions.Snapshot.Load.GranularLoadObjects = CommonOptions.Create<List<GranularLoadSearchObj>>(CommonOptions.Indexes.Snapshot.Load.GranularLoadObjects, "GranularLoadObjects", CommonOptions.Snapshot.Load.ms_group,
						p_platform => null, original => new List<GranularLoadSearchObj>(original));

					// Balances the SuspendAliases increment that the outer static constructor made
					// just before calling Initialize; every visited group's static constructor
					// ends the same way.
					CommonOptions.Dictionary.SuspendAliases--;
				}

				/// <summary>
				/// Does nothing; the call alone makes this class's static constructor run, if it
				/// hasn't already.
				/// </summary>
				internal static void Initialize()
				{
				}

				public static readonly OptionInfo<SnapshotLoadTypes> LoadType;
				public static readonly OptionInfo<List<GranularLoadSearchObj>> GranularLoadObjects;
			}

			public abstract class Header
			{
				protected static readonly OptionGroupInfo ms_group;

				static Header()
				{
					CommonOptions.Snapshot.Header.ms_group = OptionGroups.Snapshot.Header;
					// No default function, so the default is the zero value of SnapshotLoadTypes
					// from new().
					CommonOptions.Snapshot.Header.LoadType = CommonOptions.Create<SnapshotLoadTypes>(CommonOptions.Indexes.Snapshot.Header.LoadType, "LoadType", CommonOptions.Snapshot.Header.ms_group);
					// The default is DateTime.MinValue. The explicitly typed second lambda is the
					// start-initialization function, which stamps the current local time.
					CommonOptions.Snapshot.Header.DataCreated = CommonOptions.Create(CommonOptions.Indexes.Snapshot.Header.DataCreated, "DataCreated", CommonOptions.Snapshot.Header.ms_group, p_platform => DateTime.MinValue, (ProviderPlatforms p_platform) => DateTime.Now);
					// The default is null. The second lambda, which also takes a platform, reads
					// the product name of the running application.
					CommonOptions.Snapshot.Header.ProductName = CommonOptions.Create(CommonOptions.Indexes.Snapshot.Header.ProductName, "ProductName", CommonOptions.Snapshot.Header.ms_group, p_platform => null, p_platform =>
					{
						// Reads AssemblyProductAttribute from the entry assembly rather than from
						// this library; false means inherited attributes are not searched.
						object[] _attributes = System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);

						// Without the attribute the array is empty and the lambda returns null,
						// the same value as the default.
						if (_attributes.Length > 0 && _attributes[0] is System.Reflection.AssemblyProductAttribute)
						{
							return ((System.Reflection.AssemblyProductAttribute)_attributes[0]).Product;
						}

						return null;
					});
					// Takes the version from the entry assembly's name; the default is null.
					CommonOptions.Snapshot.Header.ProductVersion = CommonOptions.Create(CommonOptions.Indexes.Snapshot.Header.ProductVersion, "ProductVersion", CommonOptions.Snapshot.Header.ms_group, p_platform => null, p_platform => System.Reflection.Assembly.GetEntryAssembly().GetName().Version);
					// Takes the name of the user running the process; the default is null.
					CommonOptions.Snapshot.Header.CreatedBy = CommonOptions.Create(CommonOptions.Indexes.Snapshot.Header.CreatedBy, "CreatedBy", CommonOptions.Snapshot.Header.ms_group, p_platform => null, p_platform => Environment.UserName);
					// No default function, so the string overload gives null.
					CommonOptions.Snapshot.Header.Description = CommonOptions.Create(CommonOptions.Indexes.Snapshot.Header.Description, "Description", CommonOptions.Snapshot.Header.ms_group);

					CommonOptions.Dictionary.SuspendAliases--;
				}

				internal static void Initialize()
				{
				}

				public static readonly OptionInfo<SnapshotLoadTypes> LoadType;
				public static readonly OptionInfo<DateTime> DataCreated;
				public static readonly OptionInfo<string> ProductName;
				public static readonly OptionInfo<Version> ProductVersion;
				public static readonly OptionInfo<string> CreatedBy;
				public static readonly OptionInfo<string> Description;
			}

			/// <summary>
			/// Four exclusion flags, each created through Create&lt;bool&gt;, so each is false
			/// unless set.
			/// </summary>
			public abstract class LoadExtra
			{
				protected static readonly OptionGroupInfo ms_group;

				static LoadExtra()
				{
					CommonOptions.Snapshot.LoadExtra.ms_group = OptionGroups.Snapshot.LoadExtra;
					CommonOptions.Snapshot.LoadExtra.ExcludeObjectBodies = CommonOptions.Create<bool>(CommonOptions.Indexes.Snapshot.LoadExtra.ExcludeObjectBodies, "ExcludeObjectBodies", CommonOptions.Snapshot.LoadExtra.ms_group);
					CommonOptions.Snapshot.LoadExtra.ExcludeDatabasePrincipals = CommonOptions.Create<bool>(CommonOptions.Indexes.Snapshot.LoadExtra.ExcludeDatabasePrincipals, "ExcludeDatabasePrincipals", CommonOptions.Snapshot.LoadExtra.ms_group);
					CommonOptions.Snapshot.LoadExtra.ExcludeServerPrincipals = CommonOptions.Create<bool>(CommonOptions.Indexes.Snapshot.LoadExtra.ExcludeServerPrincipals, "ExcludeServerPrincipals", CommonOptions.Snapshot.LoadExtra.ms_group);
					CommonOptions.Snapshot.LoadExtra.ExcludePermissions = CommonOptions.Create<bool>(CommonOptions.Indexes.Snapshot.LoadExtra.ExcludePermissions, "ExcludePermissions", CommonOptions.Snapshot.LoadExtra.ms_group);

					CommonOptions.Dictionary.SuspendAliases--;
				}

				internal static void Initialize()
				{
				}
				public static readonly OptionInfo<bool> ExcludeObjectBodies;
				public static readonly OptionInfo<bool> ExcludeDatabasePrincipals;
				public static readonly OptionInfo<bool> ExcludeServerPrincipals;
				public static readonly OptionInfo<bool> ExcludePermissions;
			}
		}
		
		/// <summary>
		/// Container for the script-generation and parsing option groups.
		/// </summary>
		public abstract class Script
		{
			protected Script()
			{
			}

            /// <summary>
            /// Three of these flags (PrintObjectHeader, DropIfExists, IncludePropertyDefaults) are
            /// aliased to Model.DDLScripting options.
            /// </summary>
            public abstract class ObjectToAction
            {
                protected static readonly OptionGroupInfo ms_group;

                static ObjectToAction()
                {
                    CommonOptions.Script.ObjectToAction.ms_group = OptionGroups.Script.ObjectToAction;
                    // The default comment style for object headers is MultiLine.
                    CommonOptions.Script.ObjectToAction.ObjectHeaderCommentType = CommonOptions.Create<CommentTypes>(CommonOptions.Indexes.Script.ObjectToAction.ObjectHeaderCommentType, "ObjectHeaderCommentType", CommonOptions.Script.ObjectToAction.ms_group, p_platform => CommentTypes.MultiLine);
                    // Defaults to true through CommonOptions.True, matching its alias partner in
                    // Model.DDLScripting.
                    CommonOptions.Script.ObjectToAction.IncludePropertyDefaults = CommonOptions.Create<bool>(CommonOptions.Indexes.Script.ObjectToAction.IncludePropertyDefaults, "IncludePropertyDefaults", CommonOptions.Script.ObjectToAction.ms_group, CommonOptions.True);
                    // The default header template uses composite-format positions {1} to {4} and
                    // no {0}. If it is filled with string.Format, the argument list needs at least
                    // five entries, since {4} is the highest position.
                    CommonOptions.Script.ObjectToAction.ObjectHeaderTemplate = CommonOptions.Create<string>(CommonOptions.Indexes.Script.ObjectToAction.ObjectHeaderTemplate, "ObjectHeaderTemplate", CommonOptions.Script.ObjectToAction.ms_group, p_platform => "*****{1} Object: {2} {3}   Script Date: {4} *****");
                    // This flag and the three after it use new bool(), so each starts as false.
                    CommonOptions.Script.ObjectToAction.CreateNotSupportedPropertyMessages = CommonOptions.Create<bool>(CommonOptions.Indexes.Script.ObjectToAction.CreateNotSupportedPropertyMessages, "CreateNotSupportedPropertyMessages", CommonOptions.Script.ObjectToAction.ms_group);
                    CommonOptions.Script.ObjectToAction.CheckObjectExists = CommonOptions.Create<bool>(CommonOptions.Indexes.Script.ObjectToAction.CheckObjectExists, "CheckObjectExists", CommonOptions.Script.ObjectToAction.ms_group);
                    CommonOptions.Script.ObjectToAction.DropIfExists = CommonOptions.Create<bool>(CommonOptions.Indexes.Script.ObjectToAction.DropIfExists, "DropIfExists", CommonOptions.Script.ObjectToAction.ms_group);
                    CommonOptions.Script.ObjectToAction.PrintObjectHeader = CommonOptions.Create<bool>(CommonOptions.Indexes.Script.ObjectToAction.PrintObjectHeader, "PrintObjectHeader", CommonOptions.Script.ObjectToAction.ms_group);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<bool> CreateNotSupportedPropertyMessages;
                public static readonly OptionInfo<bool> CheckObjectExists;
                public static readonly OptionInfo<bool> DropIfExists;
                public static readonly OptionInfo<bool> PrintObjectHeader;
                public static readonly OptionInfo<string> ObjectHeaderTemplate;
                public static readonly OptionInfo<CommentTypes> ObjectHeaderCommentType;
                public static readonly OptionInfo<bool> IncludePropertyDefaults;
            }
			
            /// <summary>
            /// A static class with a private ms_group, unlike the abstract groups whose ms_group is
            /// protected, so it can't be derived from.
            /// </summary>
            public static class Generator
            {
				private static readonly OptionGroupInfo ms_group;

                static Generator()
                {
                    ms_group = OptionGroups.Script.Generator;
                    // Boolean is System.Boolean, the same type as the bool fields below.
                    PrintDefaults = CommonOptions.Create<Boolean>(CommonOptions.Indexes.Script.Generator.PrintDefaults, "PrintDefaults", ms_group);
                    // Defaults to true.
                    AutoDelimiters = CommonOptions.Create<Boolean>(CommonOptions.Indexes.Script.Generator.AutoDelimiters, "AutoDelimiters", ms_group, CommonOptions.True);
                    GenerateActionHeaders = CommonOptions.Create<Boolean>(CommonOptions.Indexes.Script.Generator.GenerateActionHeaders, "GenerateActionHeaders", ms_group);
                    // Defaults to the zero value of CommentPrintTypes.
                    CommentPrintType = CommonOptions.Create<CommentPrintTypes>(CommonOptions.Indexes.Script.Generator.CommentPrintType, "CommentPrintType", ms_group);
                    // The default delimiter is read from ScripterOptions.DefaultDelimiter each
                    // time the default function runs.
                    Delimiter = CommonOptions.Create<string>(CommonOptions.Indexes.Script.Generator.Delimiter, "Delimiter", ms_group, p_platform => ScripterOptions.DefaultDelimiter);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<bool> PrintDefaults;
                public static readonly OptionInfo<bool> AutoDelimiters;
                public static readonly OptionInfo<bool> GenerateActionHeaders;
                public static readonly OptionInfo<CommentPrintTypes> CommentPrintType;
                public static readonly OptionInfo<string> Delimiter;
            }
			
			public static class Parser
            {
				private static readonly OptionGroupInfo ms_group;

                static Parser()
                {
                    ms_group = OptionGroups.Script.Parser;
                    // Defaults to null through the lambda instead of a constructed
                    // ScriptTextStorage.
                    TextStorage = CommonOptions.Create<ScriptTextStorage>(CommonOptions.Indexes.Script.Parser.TextStorage, "TextStorage", ms_group, p_platform => null);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<ScriptTextStorage> TextStorage;
            }
		}
		
		public abstract class Model
		{
			protected Model()
			{
			}

			/// <summary>
			/// Loading flags for models; only LoadDepends starts as true.
			/// </summary>
			public abstract class Load
			{
				protected static readonly OptionGroupInfo ms_group;

				static Load()
				{
					CommonOptions.Model.Load.ms_group = OptionGroups.Model.Load;
					// The lambda p => true has the same effect as passing CommonOptions.True.
					CommonOptions.Model.Load.LoadDepends = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.Load.LoadDepends, "LoadDepends", CommonOptions.Model.Load.ms_group, p => true);
					// StoreInMemory and Merge use new bool(), so both start as false.
					CommonOptions.Model.Load.StoreInMemory = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.Load.StoreInMemory, "StoreInMemory", CommonOptions.Model.Load.ms_group);
					CommonOptions.Model.Load.Merge = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.Load.Merge, "Merge", CommonOptions.Model.Load.ms_group);

					CommonOptions.Dictionary.SuspendAliases--;
				}

				internal static void Initialize()
				{
				}

				public static readonly OptionInfo<bool> LoadDepends;
				public static readonly OptionInfo<bool> StoreInMemory;
				public static readonly OptionInfo<bool> Merge;
			}

			public abstract class Sync
			{
				protected static readonly OptionGroupInfo ms_group;

				static Sync()
				{
					CommonOptions.Model.Sync.ms_group = OptionGroups.Model.Sync;
					// Defaults to true.
					CommonOptions.Model.Sync.PrintScriptHeader = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.Sync.PrintScriptHeader, "PrintScriptHeader", CommonOptions.Model.Sync.ms_group, CommonOptions.True);
					// No type argument, so the string overload applies and the default is null.
					CommonOptions.Model.Sync.ScriptHeaderProductName = CommonOptions.Create(CommonOptions.Indexes.Model.Sync.ScriptHeaderProductName, "ScriptHeaderProductName", CommonOptions.Model.Sync.ms_group);
					CommonOptions.Model.Sync.IncludeDependentObjects = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.Sync.IncludeDependentObjects, "IncludeDependentObjects", CommonOptions.Model.Sync.ms_group, CommonOptions.True);
					CommonOptions.Model.Sync.GenerationFilePath = CommonOptions.Create(CommonOptions.Indexes.Model.Sync.GenerationFilePath, "GenerationFilePath", CommonOptions.Model.Sync.ms_group);
					// T is inferred as TextEncoding from the lambda, and the default is
					// UTF8WithoutBOM.
					CommonOptions.Model.Sync.Encoding = CommonOptions.Create(CommonOptions.Indexes.Model.Sync.Encoding, "Encoding", CommonOptions.Model.Sync.ms_group, platform => TextEncoding.UTF8WithoutBOM);
					// The default directory is resolved through SchemaService for the given
					// platform each time the default is computed, so it follows whatever that
					// service reports.
					CommonOptions.Model.Sync.GenerationFileDirectory = CommonOptions.Create(CommonOptions.Indexes.Model.Sync.GenerationFileDirectory, "GenerationFileDirectory", CommonOptions.Model.Sync.ms_group, platform => GlobalServices.Get<SchemaService>(platform).DefaultSyncGenerationDirectory);
					// Same per-platform lookup for the default file name.
					CommonOptions.Model.Sync.GenerationFileName = CommonOptions.Create(CommonOptions.Indexes.Model.Sync.GenerationFileName, "GenerationFileName", CommonOptions.Model.Sync.ms_group, platform => GlobalServices.Get<SchemaService>(platform).DefaultSyncGenerationName);

					CommonOptions.Dictionary.SuspendAliases--;
				}

				internal static void Initialize()
				{
				}

				public static readonly OptionInfo<bool> PrintScriptHeader;
				public static readonly OptionInfo<string> ScriptHeaderProductName;
				public static readonly OptionInfo<bool> IncludeDependentObjects;
				public static readonly OptionInfo<string> GenerationFilePath;
				public static readonly OptionInfo<TextEncoding> Encoding;
				public static readonly OptionInfo<string> GenerationFileDirectory;
				public static readonly OptionInfo<string> GenerationFileName;
			}

			/// <summary>
			/// Both message flags start as false.
			/// </summary>
			public abstract class CompatibilityChecker
			{
				protected static readonly OptionGroupInfo ms_group;

				static CompatibilityChecker()
				{
					CommonOptions.Model.CompatibilityChecker.ms_group = OptionGroups.Model.CompatibilityChecker;
					CommonOptions.Model.CompatibilityChecker.CreateNotSupportedPropertyMessages = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.CompatibilityChecker.CreateNotSupportedPropertyMessages, "CreateNotSupportedPropertyMessages", CommonOptions.Model.CompatibilityChecker.ms_group);
					CommonOptions.Model.CompatibilityChecker.CreateNotSupportedObjectMessages = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.CompatibilityChecker.CreateNotSupportedObjectMessages, "CreateNotSupportedObjectMessages", CommonOptions.Model.CompatibilityChecker.ms_group);

					CommonOptions.Dictionary.SuspendAliases--;
				}

				internal static void Initialize()
				{
				}

				public static readonly OptionInfo<bool> CreateNotSupportedPropertyMessages;
				public static readonly OptionInfo<bool> CreateNotSupportedObjectMessages;
			}

			public abstract class DDLScripting
			{
				protected static readonly OptionGroupInfo ms_group;

				static DDLScripting()
				{
					CommonOptions.Model.DDLScripting.ms_group = OptionGroups.Model.DDLScripting;
					// Defaults to true and is aliased to Script.ObjectToAction.PrintObjectHeader.
					CommonOptions.Model.DDLScripting.PrintObjectHeaders = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.DDLScripting.PrintObjectHeaders, "PrintObjectHeaders", CommonOptions.Model.DDLScripting.ms_group, CommonOptions.True);
					// Defaults to true here, while its alias partner on the Script side defaults
					// to false.
					CommonOptions.Model.DDLScripting.DropIfExists = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.DDLScripting.DropIfExists, "DropIfExists", CommonOptions.Model.DDLScripting.ms_group, CommonOptions.True);
					CommonOptions.Model.DDLScripting.IncludePropertyDefaults = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.DDLScripting.IncludePropertyDefaults, "IncludePropertyDefaults", CommonOptions.Model.DDLScripting.ms_group, CommonOptions.True);
					// Uses new bool(), so it starts as false.
					CommonOptions.Model.DDLScripting.IncludeDependObjects = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.DDLScripting.IncludeDependObjects, "IncludeDependObjects", CommonOptions.Model.DDLScripting.ms_group);
					// An explicit false default through CommonOptions.False.
					CommonOptions.Model.DDLScripting.OnlyDepends = CommonOptions.Create<bool>(CommonOptions.Indexes.Model.DDLScripting.OnlyDepends, "OnlyDepends", CommonOptions.Model.DDLScripting.ms_group, CommonOptions.False);

					CommonOptions.Dictionary.SuspendAliases--;
				}

				internal static void Initialize()
				{
				}

				public static readonly OptionInfo<bool> PrintObjectHeaders;
				public static readonly OptionInfo<bool> DropIfExists;
				public static readonly OptionInfo<bool> IncludeDependObjects;
				public static readonly OptionInfo<bool> IncludePropertyDefaults;
				public static readonly OptionInfo<bool> OnlyDepends;
			}

            public abstract class Normalization
            {
                protected static readonly OptionGroupInfo ms_group;

                static Normalization()
                {
                    ms_group = OptionGroups.Model.Normalization;
                    // The default comes from new(), so IgnoreList starts as an empty list, not
                    // null.
                    IgnoreList = CommonOptions.Create<List<SearchLevels<string>>>(CommonOptions.Indexes.Model.Normalization.IgnoreList, "IgnoreList", ms_group);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<List<SearchLevels<string>>> IgnoreList;
            }
        }
		
		public abstract class Module
		{
			protected Module()
			{
			}

            /// <summary>
            /// Thirteen reference-typed options. Each has a null default and
            /// OptionConfig.AlwaysAddValue, so all of them go through the overload that takes a
            /// config.
            /// </summary>
            public static class DirectSet
            {
                private static readonly OptionGroupInfo ms_group;

                static DirectSet()
                {
                    ms_group = OptionGroups.Module.DirectSet;
                    Actions = CommonOptions.Create<IActionContainer>(CommonOptions.Indexes.Module.DirectSet.Actions, "Actions", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    ActionMessages = CommonOptions.Create<IMessageContainer<int>>(CommonOptions.Indexes.Module.DirectSet.ActionMessages, "ActionMessages", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    ScriptContainer = CommonOptions.Create<IScriptContainer<int>>(CommonOptions.Indexes.Module.DirectSet.ScriptContainer, "ScriptContainer", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    SpecConditions = CommonOptions.Create<IDictionaryContainer<int, Condition<Divisor>>>(CommonOptions.Indexes.Module.DirectSet.SpecConditions, "SpecConditions", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    // Separate from Module.ObjectToAction.Divisor: it has a different index
                    // (-21805 versus -23001) and a different group.
                    Divisor = CommonOptions.Create<Divisor>(CommonOptions.Indexes.Module.DirectSet.Divisor, "Divisor", ms_group, platform => null, OptionConfig.AlwaysAddValue);
                    Sources = CommonOptions.Create<SourceInfoCollection>(CommonOptions.Indexes.Module.DirectSet.Sources, "Sources", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    SnapshotLoadOptions = CommonOptions.Create<OptionsStorage>(CommonOptions.Indexes.Module.DirectSet.SnapshotLoadOptions, "SnapshotLoadOptions", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    ModelLoadOptions = CommonOptions.Create<OptionsStorage>(CommonOptions.Indexes.Module.DirectSet.ModelLoadOptions, "ModelLoadOptions", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    Models = CommonOptions.Create<SourceModelCollection>(CommonOptions.Indexes.Module.DirectSet.Models, "Models", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    MappingTable = CommonOptions.Create<MappingTable<string>>(CommonOptions.Indexes.Module.DirectSet.MappingTable, "MappingTable", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    PairModel = CommonOptions.Create<ISinglePairModel>(CommonOptions.Indexes.Module.DirectSet.PairModel, "PairModel", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    SelectedObjects = CommonOptions.Create<SelectedObjectCollection>(CommonOptions.Indexes.Module.DirectSet.SelectedObjects, "SelectedObjects", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);
                    ObjectMessages = CommonOptions.Create<IMessageContainer<SearchLevels<string>>>(CommonOptions.Indexes.Module.DirectSet.ObjectMessages, "ObjectMessages", ms_group, p_platform => null, OptionConfig.AlwaysAddValue);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<IActionContainer> Actions;
                public static readonly OptionInfo<IMessageContainer<int>> ActionMessages;
                public static readonly OptionInfo<IScriptContainer<int>> ScriptContainer;
                public static readonly OptionInfo<IDictionaryContainer<int, Condition<Divisor>>> SpecConditions;
                public static readonly OptionInfo<Divisor> Divisor;
                public static readonly OptionInfo<SourceInfoCollection> Sources;
                public static readonly OptionInfo<OptionsStorage> SnapshotLoadOptions;
                public static readonly OptionInfo<OptionsStorage> ModelLoadOptions;
                public static readonly OptionInfo<SourceModelCollection> Models;
                public static readonly OptionInfo<MappingTable<string>> MappingTable;
                public static readonly OptionInfo<ISinglePairModel> PairModel;
                public static readonly OptionInfo<SelectedObjectCollection> SelectedObjects;
                public static readonly OptionInfo<IMessageContainer<SearchLevels<string>>> ObjectMessages;
            }

            public static class ActionFilter
            {
                private static readonly OptionGroupInfo ms_group;

                static ActionFilter()
                {
                    ms_group = OptionGroups.Module.ActionFilter;
                    // Defaults to null rather than the empty list that Create<List<int>> without a
                    // default function would give.
                    FilteredActionIndexes = CommonOptions.Create<List<int>>(CommonOptions.Indexes.Module.ActionFilter.FilteredActionIndexes, "FilteredActionIndexes", ms_group, p_platform => null);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<List<int>> FilteredActionIndexes;
            }

            /// <summary>
            /// Uses the Indexes.Module.ModelDepends constants and the
            /// OptionGroups.Module.ModelDepends group under the name Depends.
            /// </summary>
            public abstract class Depends
            {
                protected static readonly OptionGroupInfo ms_group;

                static Depends()
                {
                    Depends.ms_group = OptionGroups.Module.ModelDepends;
                    // T is inferred as DependSearcherOption from the lambda, and the default is
                    // SearchToIndependent.
                    Depends.Options = CommonOptions.Create(CommonOptions.Indexes.Module.ModelDepends.Options, "Options", Depends.ms_group, p_platform => DependSearcherOption.SearchToIndependent);
                    // T is inferred as bool from the CommonOptions.True method group, so the
                    // default is true.
                    Depends.CalculateDependsForAllAtOnce = CommonOptions.Create(CommonOptions.Indexes.Module.ModelDepends.CalculateDependsForAllAtOnce, "CalculateDependsForAllAtOnce", Depends.ms_group, CommonOptions.True);
					// new int?() is null, so no slot number is set by default.
					Depends.ModelSlotNumber = CommonOptions.Create<int?>(CommonOptions.Indexes.Module.ModelDepends.ModelSlotNumber, "ModelSlotNumber", Depends.ms_group);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<DependSearcherOption> Options;
                public static readonly OptionInfo<bool> CalculateDependsForAllAtOnce;
				public static readonly OptionInfo<int?> ModelSlotNumber;
            }

            public abstract class PairModelDepends
            {
                protected static readonly OptionGroupInfo ms_group;

                static PairModelDepends()
                {
                    CommonOptions.Module.PairModelDepends.ms_group = OptionGroups.Module.PairModelDepends;
                    // Defaults to true, like the matching option in Depends, but it has its own
                    // index and group.
                    CommonOptions.Module.PairModelDepends.CalculateDependsForAllAtOnce = CommonOptions.Create(CommonOptions.Indexes.Module.PairModelDepends.CalculateDependsForAllAtOnce, "CalculateDependsForAllAtOnce", CommonOptions.Module.PairModelDepends.ms_group, CommonOptions.True);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<bool> CalculateDependsForAllAtOnce;
            }

            public static class ScriptGenerator
            {
                private static readonly OptionGroupInfo ms_group;

                static ScriptGenerator()
                {
                    ms_group = OptionGroups.Module.ScriptGenerator;
                    // Defaults to null through new int?().
                    DiagnosticActionId = CommonOptions.Create<int?>(CommonOptions.Indexes.Module.ScriptGenerator.DiagnosticActionId, "DiagnosticActionId", ms_group);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<int?> DiagnosticActionId;
            }

            public static class SourcesLoader
            {
                private static readonly OptionGroupInfo ms_group;

                static SourcesLoader()
                {
                    ms_group = OptionGroups.Module.SourcesLoader;
                    // Each call of the default lambda builds a fresh MultiThreadingOptions, so
                    // different callers don't share one instance.
                    ThreadingOptions = CommonOptions.Create(CommonOptions.Indexes.Module.SourcesLoader.ThreadingOptions, "ThreadingOptions", ms_group, p_platform => new MultiThreadingOptions());
                    // Starts as false.
                    NeedMerge = CommonOptions.Create<bool>(CommonOptions.Indexes.Module.SourcesLoader.NeedMerge, "NeedMerge", ms_group);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<MultiThreadingOptions> ThreadingOptions;
                public static readonly OptionInfo<bool> NeedMerge;
            }

            public abstract class ObjectToAction
            {
                protected static readonly OptionGroupInfo ms_group;

                static ObjectToAction()
                {
                    CommonOptions.Module.ObjectToAction.ms_group = OptionGroups.Module.ObjectToAction;
                    // Defaults to null; Context and ScriptRunner below do the same.
                    CommonOptions.Module.ObjectToAction.Divisor = CommonOptions.Create<Divisor>(CommonOptions.Indexes.Module.ObjectToAction.Divisor, "Divisor", CommonOptions.Module.ObjectToAction.ms_group, p_platform => null);
                    // Defaults to the zero value of GenerationModes.
                    CommonOptions.Module.ObjectToAction.Mode = CommonOptions.Create<GenerationModes>(CommonOptions.Indexes.Module.ObjectToAction.Mode, "Mode", CommonOptions.Module.ObjectToAction.ms_group);
                    CommonOptions.Module.ObjectToAction.Context = CommonOptions.Create<ObjectToActionGenerationContext>(CommonOptions.Indexes.Module.ObjectToAction.Context, "Context", CommonOptions.Module.ObjectToAction.ms_group, p_platform => null);
                    CommonOptions.Module.ObjectToAction.ScriptRunner = CommonOptions.Create<IScriptRunner>(CommonOptions.Indexes.Module.ObjectToAction.ScriptRunner, "ScriptRunner", CommonOptions.Module.ObjectToAction.ms_group, p_platform => null);

                    CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

                public static readonly OptionInfo<Divisor> Divisor;
                public static readonly OptionInfo<GenerationModes> Mode;
                public static readonly OptionInfo<ObjectToActionGenerationContext> Context;
                public static readonly OptionInfo<IScriptRunner> ScriptRunner;
            }

            public abstract class DDLScripting
            {
                protected static readonly OptionGroupInfo ms_group;

                static DDLScripting()
                {
                    ms_group = OptionGroups.Module.DDLScripting;
	                // Defaults to null through new int?().
	                CommonOptions.Module.DDLScripting.ModelSlotNumber = CommonOptions.Create<int?>(CommonOptions.Indexes.Module.DDLScripting.ModelSlotNumber, "ModelSlotNumber", CommonOptions.Module.DDLScripting.ms_group);

					CommonOptions.Dictionary.SuspendAliases--;
                }

                internal static void Initialize()
                {
                }

	            public static readonly OptionInfo<int?> ModelSlotNumber;
            }
        }
		
		/// <summary>
		/// Container for operation-level option groups; only RunScript creates options.
		/// </summary>
		public abstract class CommonOperations
		{
			protected CommonOperations()
			{
			}

			public abstract class RecreateSchema
			{
				/// <summary>
				/// Assigned by a field initializer and no static constructor exists, so nothing
				/// here lowers SuspendAliases and the outer static constructor doesn't visit it. If
				/// a static constructor that decrements the counter is added, the outer constructor
				/// needs a matching increment and Initialize call.
				/// </summary>
				protected static readonly OptionGroupInfo ms_group = OptionGroups.CommonOperations.RecreateSchema;

				internal static void Initialize()
				{
				}
			}

			public abstract class RunScript
			{
				protected static readonly OptionGroupInfo ms_group;

				static RunScript()
				{
					ms_group = OptionGroups.CommonOperations.RunScript;

					// T is inferred as bool from CommonOptions.False; both this option and
					// IgnoreInvalidObjects start as false.
					UseTransaction = CommonOptions.Create(CommonOptions.Indexes.CommonOperations.RunScript.UseTransaction, "UseTransaction", ms_group, CommonOptions.False);
					IgnoreInvalidObjects = CommonOptions.Create(CommonOptions.Indexes.CommonOperations.RunScript.IgnoreInvalidObjects, "IgnoreInvalidObjects", ms_group, CommonOptions.False);
	                
                    CommonOptions.Dictionary.SuspendAliases--;
				}

				internal static void Initialize()
				{
				}

				public static readonly OptionInfo<bool> UseTransaction;
				public static readonly OptionInfo<bool> IgnoreInvalidObjects;
			}
		}
	}
}

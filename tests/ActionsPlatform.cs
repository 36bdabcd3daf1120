/*
 * Supplies the MSSQL platform pieces the action tests rely on: action declarations, one property
 * dictionary with a Length property, a message localizer, and three services that the static
 * constructor registers with GlobalServices. MssqlActionService holds two parts. Its edit factory
 * maps each action info to its edit class. Its hierarchy selector gives each action info a set of
 * descriptors keyed by object type, which decide which sub-actions may be added and whether a
 * satellite goes before or after its statement parent. Obj and NewStorages build the paths and
 * storage sets the tests need, and NewManager joins them into an ActionManager. Fn turns any
 * delegate into a Localizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Actions.Viewer;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Localization.Messaging;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared;
using Quest.Shared.Decorators.Values;
using Quest.Shared.Dictionary;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Tests
{
	/// <summary>
	/// Plays the MSSQL platform module for the action tests: its action declarations, edit factory,
	/// hierarchy descriptors and services.
	/// </summary>
	static class ActionsPlatform
	{
		/// <summary>
		/// Type indexes of the two path levels: 0x4000 is 16384 and 0x8000 is 32768, the object
		/// types the viewer test expects in its records.
		/// </summary>
		public const int Table = 0x4000, Column = 0x8000;
		/// <summary>
		/// Static initializers run in textual order, so Infos and Properties exist before Length
		/// and MessageTexts are built from them. The tests expect the declarations dictionary to
		/// hold 11 infos, each reporting the MSSQL platform.
		/// </summary>
		public static readonly MssqlDeclarations Infos = new MssqlDeclarations();
		public static readonly InfoDictionaryBase<int, PropertyInfo> Properties = new InfoDictionaryBase<int, PropertyInfo>("MSSQL Properties");
		/// <summary>
		/// Created with index 1 and the Properties dictionary. It is the one DDL property the tests
		/// set, serialize and read back.
		/// </summary>
		public static readonly PropertyInfo<int> Length = new PropertyInfo<int>(1, "Length", Properties, ProviderPlatforms.MSSQL, null);
		/// <summary>
		/// For every message argument, the value is rendered with Convert.ToString. This lets the
		/// message viewer test expect text such as "Syntax error: near GO".
		/// </summary>
		public static readonly MessageLocalizer MessageTexts = new MessageLocalizer(
			new Fn<MessageArgumentInfo, Localizer<IValue, string>>(argument => new Fn<IValue, string>(value => Convert.ToString(value.Value))));

		/// <summary>
		/// Runs once, before the first use of any static member. Any test that touches Infos, Obj
		/// or NewManager therefore finds the action, schema and property services registered for
		/// MSSQL.
		/// </summary>
		static ActionsPlatform()
		{
			GlobalServices.Register(ProviderPlatforms.MSSQL, new MssqlActionService());
			GlobalServices.Register(ProviderPlatforms.MSSQL, new MssqlSchemaService());
			GlobalServices.Register(ProviderPlatforms.MSSQL, new MssqlPropertyService());
		}

		public static SearchLevels<string> Obj(params string[] names)
		{
			// The first name becomes a Table level and each later name a Column level. For
			// example, Obj("T", "C") gives T typed 0x4000 and then C typed 0x8000.
			return new SearchLevels<string>(0, names.Select((name, i) => new SearchLevel<string>(name, i == 0 ? Table : Column)).ToArray());
		}

		/// <summary>
		/// Storages of the locations, messages and conditions of actions, over empty containers.
		/// </summary>
		public static StorageCollection NewStorages()
		{
			// Each call builds new, empty containers, so two managers never share stored
			// locations, messages or conditions. A StorageCollection without these three makes
			// edits fall back to the shared, read-only defaults.
			var storages = new StorageCollection(StorageInfos.Dictionary);
			storages.Add(StorageInfos.ScriptLocations, StorageInfos.ScriptLocations.CreateStorage(new ObjectDictionaryContainer<int, ScriptLocation>(), null));
			storages.Add(StorageInfos.ActionMessages, StorageInfos.ActionMessages.CreateStorage(new ObjectDictionaryContainer<int, MessageList>(), null));
			storages.Add(StorageInfos.SpecConditions, StorageInfos.SpecConditions.CreateStorage(new ObjectDictionaryContainer<int, Declarations.Condition<Divisor>>(), null));
			return storages;
		}

		public static ActionManager NewManager(IActionContainer oldContainer = null)
		{
			// The final true lets the manager collect new actions in NewActions. The tests show
			// that false leaves NewActions null while the old container's actions are still
			// listed.
			return new ActionManager(ProviderPlatforms.MSSQL, NewStorages(), oldContainer, true);
		}

		public sealed class MssqlDeclarations : CommonInfoDeclarations
		{
			protected override ProviderPlatforms Platform { get { return ProviderPlatforms.MSSQL; } }
		}

		sealed class EditFactory : ActionEditFactory
		{
			/// <summary>
			/// Checks run in order and the first match wins. The content-typed infos map to their
			/// edits, SyntaxError is matched by identity, and any other info gets a
			/// BlockActionEdit.
			/// </summary>
			protected override IActionEdit GenerateEdit(ActionInfo info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner)
			{
				if (info is ActionInfo<DDLPropActionContent> ddl) return new DDLPropActionEdit(ddl, action, parentEdit, parentOwner);
				if (info is ActionInfo<TextActionContent> text) return new TextActionEdit(text, action, parentEdit, parentOwner);
				if (info is ActionInfo<CommentActionContent> comment) return new CommentActionEdit(comment, action, parentEdit, parentOwner);
				if (info is ActionInfo<IfActionContent>) return new IfActionEdit(info, action, parentEdit, parentOwner);
				if (info == Infos.SyntaxError) return new SyntaxErrorActionEdit(Infos.SyntaxError, action, parentEdit, parentOwner);
				return new BlockActionEdit(info, action, parentEdit, parentOwner);
			}
		}

		sealed record Descriptor(ActionHierarchyTypes HierarchyType, StatementParentAddTypes StatementParentAddType, Func<ActionInfo, IHierarchyDescriptor, bool> Allow) : IHierarchyDescriptor
		{
			/// <summary>
			/// Passes the candidate info and the other descriptor to the lambda given at
			/// construction, so each descriptor's rule lives next to where it is built.
			/// </summary>
			public bool AllowAddAction(ActionInfo info, IHierarchyDescriptor descriptor) { return Allow(info, descriptor); }
		}

		/// <summary>
		/// Keyed by object type: Table or Column for DDL actions, and 0 where the descriptor does
		/// not depend on type. GetObject uses the dictionary indexer, so a missing key throws
		/// KeyNotFoundException.
		/// </summary>
		sealed class DescriptorSet : Dictionary<int, IHierarchyDescriptor>, ISet<int, IHierarchyDescriptor>
		{
			public bool Contains(int key) { return ContainsKey(key); }
			public IHierarchyDescriptor GetObject(int key) { return this[key]; }
			public bool TryGetObject(int key, out IHierarchyDescriptor value) { return TryGetValue(key, out value); }
		}

		sealed class MssqlActionService : ActionService
		{
			/// <summary>
			/// Add is reached through the ISetSelectorSetter interface, so the selector is filled
			/// once in the constructor and then handed out through HierarchySelector.
			/// </summary>
			readonly SetSelector<ActionInfo, ISet<int, IHierarchyDescriptor>> m_selector = new SetSelector<ActionInfo, ISet<int, IHierarchyDescriptor>>(11);

			public MssqlActionService()
			{
				var infos = ActionsPlatform.Infos;
				// A table takes scripts and clauses; a column is a clause; IF takes THEN/ELSE,
				// which take statements. Comments go before their statement parent, the rest after.
				var table = new Descriptor(ActionHierarchyTypes.Statement, StatementParentAddTypes.Post,
					(info, d) => info == infos.Script || d.HierarchyType == ActionHierarchyTypes.Clause);
				// A column is a clause that accepts nothing. Because the table descriptor accepts
				// clauses, a CREATE of T.C may sit under a table, and the tests expect a top-level
				// column create to be refused.
				var column = new Descriptor(ActionHierarchyTypes.Clause, StatementParentAddTypes.Post, (info, d) => false);
				var statement = new Descriptor(ActionHierarchyTypes.Statement, StatementParentAddTypes.Post, (info, d) => false);
				// THEN and ELSE blocks are clauses that accept only statement-level sub-actions.
				var block = new Descriptor(ActionHierarchyTypes.Clause, StatementParentAddTypes.Post, (info, d) => d.HierarchyType == ActionHierarchyTypes.Statement);
				var setter = (ISetSelectorSetter<ActionInfo, ISet<int, IHierarchyDescriptor>>)m_selector;
				// Create, Alter, Drop and DropGroup pick their descriptor by the type of the
				// object they act on, Table or Column.
				foreach (var info in new ActionInfo[] { infos.Create, infos.Alter, infos.Drop, infos.DropGroup })
					setter.Add(info, new DescriptorSet { { Table, table }, { Column, column } });
				// Previous makes a comment go before its statement parent, which is why the
				// saved-tree test lists COMMENT ahead of CREATE.
				setter.Add(infos.Comment, new DescriptorSet { { 0, new Descriptor(ActionHierarchyTypes.Statement, StatementParentAddTypes.Previous, (info, d) => false) } });
				// IF accepts only THEN and ELSE blocks as sub-actions.
				setter.Add(infos.If, new DescriptorSet { { 0, new Descriptor(ActionHierarchyTypes.Statement, StatementParentAddTypes.Post, (info, d) => info == infos.ThenBlock || info == infos.ElseBlock) } });
				// SyntaxError, Script and Print share one statement descriptor that allows no
				// sub-actions.
				foreach (var info in new ActionInfo[] { infos.SyntaxError, infos.Script, infos.Print })
					setter.Add(info, new DescriptorSet { { 0, statement } });
				setter.Add(infos.ThenBlock, new DescriptorSet { { 0, block } });
				setter.Add(infos.ElseBlock, new DescriptorSet { { 0, block } });
			}

			public override IInfoDictionary<short, ActionInfo> Infos { get { return ((IInfoDictionaryHolder<short, ActionInfo>)ActionsPlatform.Infos).Dictionary; } }
			public override ActionEditFactory EditFactory { get; } = new EditFactory();
			public override SetSelector<ActionInfo, ISet<int, IHierarchyDescriptor>> HierarchySelector { get { return m_selector; } }
			/// <summary>
			/// DropGroup is reported under the Drop record type; every other action is reported by
			/// its own info index.
			/// </summary>
			public override ILocalizer<ModelAction, int> ActionTypeLocalizer { get; } = new Fn<ModelAction, int>(a => a.Info.Index == CommonScriptActions.Indexes.DropGroup ? CommonActionRecordTypes.Drop : a.Info.Index);
			/// <summary>
			/// Only DDL contents name an object. Other actions report type 0 and a null name, which
			/// show as "0" and an empty field in the viewer records.
			/// </summary>
			public override ILocalizer<ModelAction, int> ObjectTypeLocalizer { get; } = new Fn<ModelAction, int>(a => a.Content is DDLActionContent ddl ? ddl.Obj.LastLevel.TypeIndex : 0);
			public override ILocalizer<ModelAction, string> ObjectNameLocalizer { get; } = new Fn<ModelAction, string>(a => a.Content is DDLActionContent ddl ? ddl.Obj.LastLevel.Index : null);

			public override ActionOverviewContent GetOverviewContent(ModelAction action)
			{
				if (action.Content is CommentActionContent comment)
					return new CommentActionOverviewContent(comment.Type);
				if (action.Content is DDLPropActionContent ddl)
					return new PropActionOverviewContent(ddl.GetPropertiesEdit().ToDictionary(p => p.Key, p => p.Value));
				return new ActionOverviewContent();
			}
		}

		sealed class MssqlSchemaService : SchemaService
		{
			/// <summary>
			/// Joins every level's Index with dots. Unlike NameGenerator, it does not skip
			/// default-index levels.
			/// </summary>
			public override ILocalizer<SearchLevels<string>, string> LevelsFullNameLocalizer { get; } = new Fn<SearchLevels<string>, string>(l => string.Join(".", l.Select(level => level.Index)));
			/// <summary>
			/// Any type other than Table is named COLUMN. For example, a CREATE of T prints as
			/// "Type:TABLE".
			/// </summary>
			public override ILocalizer<int, string> TypeRawNameLocalizer { get; } = new Fn<int, string>(t => t == Table ? "TABLE" : "COLUMN");
			/// <summary>
			/// Every divisor source throws, so any code path that needs a live connection or a
			/// snapshot fails at once.
			/// </summary>
			public override Divisor GetDivisor(IScriptRunner conn) { throw new NotSupportedException("No live connection in the tests."); }
			public override Divisor GetDivisor(SchemaSnapshot snapshot) { throw new NotSupportedException("No snapshot in the tests."); }
			public override Divisor GetDivisorFromSnapshotMetadata(OptionsStorage metadata) { throw new NotSupportedException("No snapshot in the tests."); }
			public override string DefaultSyncGenerationDirectory { get { return "."; } }
			public override string DefaultSyncGenerationName { get { return "sync.sql"; } }
		}

		sealed class MssqlPropertyService : PropertyService
		{
			/// <summary>
			/// Returns the same static dictionary that Length was created with.
			/// </summary>
			public override InfoDictionaryBase<int, PropertyInfo> Properties { get { return ActionsPlatform.Properties; } }
		}

		public sealed class Fn<TIn, TOut> : Localizer<TIn, TOut>
		{
			readonly Func<TIn, TOut> m_func;
			public Fn(Func<TIn, TOut> func) { m_func = func; }
			/// <summary>
			/// Calls the wrapped delegate on every call and caches nothing.
			/// </summary>
			public override TOut Localize(TIn value) { return m_func(value); }
		}
	}
}

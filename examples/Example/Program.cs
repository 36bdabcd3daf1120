/*
 * Registers an MSSQL action service and schema service, builds a storage collection and an action
 * manager, then saves a table action that holds a column sub-action, a comment and a parser
 * message, plus a top-level print action. It then lists every new action through
 * ActionContainerViewer and resolves each row's names through the same action infos and the
 * registered schema service. Finally it reopens the action with id 2 as an edit and prints its
 * messages. The nested classes supply what the services hand out: EditFactory picks the edit
 * class, DescriptorSet and Descriptor place actions in the hierarchy, and Fn turns a lambda into a
 * localizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Actions.Viewer;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Localization.Messaging;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared;
using Quest.Shared.Decorators.Values;
using Quest.Shared.Dictionary;
using Quest.Shared.Localization;

namespace Example
{
	/// <summary>
	/// Plays the platform module of MSSQL (its action declarations, edit factory, hierarchy
	/// descriptors and services), saves a few actions and prints what the viewer gives.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Object type indexes. Obj stores them as the TypeIndex of each search level, they key the
		/// table descriptor set, and TypeRawNameLocalizer turns them back into "TABLE" or "COLUMN".
		/// </summary>
		const int Table = 0x4000, Column = 0x8000;
		/// <summary>
		/// The single set of action infos used by Main, EditFactory and MssqlActionService, so
		/// comparisons such as info == Actions.Comment are made against infos of this one instance.
		/// </summary>
		static readonly MssqlActions Actions = new MssqlActions();

		static void Main()
		{
			// Both services go under MSSQL, and Main later fetches the schema service back by the
			// same platform.
			GlobalServices.Register(ProviderPlatforms.MSSQL, new MssqlActionService());
			GlobalServices.Register(ProviderPlatforms.MSSQL, new MssqlSchemaService());

			// Each storage is backed by an empty int-keyed container, matching the int action ids
			// that FillStorages writes under.
			var storages = new StorageCollection(StorageInfos.Dictionary);
			storages.Add(StorageInfos.ScriptLocations, StorageInfos.ScriptLocations.CreateStorage(new ObjectDictionaryContainer<int, ScriptLocation>(), null));
			storages.Add(StorageInfos.ActionMessages, StorageInfos.ActionMessages.CreateStorage(new ObjectDictionaryContainer<int, MessageList>(), null));
			storages.Add(StorageInfos.SpecConditions, StorageInfos.SpecConditions.CreateStorage(new ObjectDictionaryContainer<int, Condition<Divisor>>(), null));
			var manager = new ActionManager(ProviderPlatforms.MSSQL, storages, null, true);

			// A table with a column, which becomes its sub-action, and a comment, which is saved
			// before the table.
			var table = (DDLPropActionEdit)manager.CreateAction(Actions.Create);
			// Obj("Orders") gives one level whose type is Table, so the table action gets the
			// Statement descriptor that accepts clauses.
			table.SetObject(Obj("Orders"));
			// The column is created through the table edit, and its last level has type Column,
			// which gives it a Clause descriptor that the table's descriptor accepts.
			var column = (DDLPropActionEdit)table.CreateAction(Actions.Create);
			column.SetObject(Obj("Orders", "Id"));
			table.SaveAction(column);
			// The comment's descriptor is a Statement with Previous placement, and the table
			// accepts only clauses, which is why the comment goes before the table.
			var comment = (CommentActionEdit)table.CreateAction(Actions.Comment);
			comment.Text = "Orders of the shop";
			table.SaveAction(comment);
			// The message carries its error text as an argument and is attached to the table edit,
			// which the last loop reads back.
			var message = new Message(CommonMessages.Parser.SyntaxError);
			message.Add(CommonMsgArguments.ErrorText, "near 'GO'");
			table.Messages.Add(message);
			// The manager's descriptor accepts only Statement descriptors, and the table has one.
			manager.SaveAction(table);

			// The print info is none of the special cases in the service constructor, so it gets
			// the plain statement set.
			var print = (TextActionEdit)manager.CreateAction(Actions.Print);
			print.Text = "'Orders created'";
			manager.SaveAction(print);

			// The same dictionary the service returns as Infos. It is indexed by ActionType, which
			// ActionTypeLocalizer fills with Info.Index.
			var infos = ((IInfoDictionaryHolder<short, ActionInfo>)Actions).Dictionary;
			var schema = GlobalServices.Get<SchemaService>(ProviderPlatforms.MSSQL);
			Console.WriteLine("Id  Parent  Action   Object");
			foreach (var record in new ActionContainerViewer(ProviderPlatforms.MSSQL, manager.NewActions).GetActions())
			{
				// Name is null for actions without DDL content, which leaves the object column
				// empty. For the column row, ObjType is Column and Name is "Id", which prints
				// "COLUMN Id".
				string obj = record.Name == null ? "" : schema.TypeRawNameLocalizer.Localize(record.ObjType.Value) + " " + record.Name;
				Console.WriteLine("{0,-3} {1,-7} {2,-8} {3}", record.Id, record.ParentId, infos[(short)record.ActionType].Name, obj);
			}

			ModelAction saved;
			// Looks up the saved action with id 2 among the actions the manager has saved.
			manager.NewActions.TryGetAction(2, out saved);
			// An edit of the saved action gives access to its Messages.
			var edit = manager.CreateActionEdit(saved.Info, saved);
			// For every argument, the localizer turns the value into Convert.ToString of its raw
			// value, so the error text prints as "near 'GO'".
			var texts = new MessageLocalizer(new Fn<MessageArgumentInfo, Localizer<IValue, string>>(
				argument => new Fn<IValue, string>(value => Convert.ToString(value.Value))));
			foreach (var stored in edit.Messages)
				Console.WriteLine("Message of action {0} ({1}): {2}", saved.Id, edit, texts.Localize(stored));
		}

		/// <summary>
		/// Obj("Orders", "Id") yields the levels ("Orders", Table) and ("Id", Column). Only the
		/// first name gets the Table type.
		/// </summary>
		static SearchLevels<string> Obj(params string[] names)
		{
			return new SearchLevels<string>(0, names.Select((name, i) => new SearchLevel<string>(name, i == 0 ? Table : Column)).ToArray());
		}

		/// <summary>
		/// Only the platform is overridden. The infos themselves come from CommonInfoDeclarations.
		/// </summary>
		sealed class MssqlActions : CommonInfoDeclarations
		{
			protected override ProviderPlatforms Platform { get { return ProviderPlatforms.MSSQL; } }
		}

		sealed class EditFactory : ActionEditFactory
		{
			/// <summary>
			/// Each test matches the content type parameter of the info exactly. Any info that none
			/// of them matches gets a BlockActionEdit.
			/// </summary>
			protected override IActionEdit GenerateEdit(ActionInfo info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner)
			{
				if (info is ActionInfo<DDLPropActionContent> ddl) return new DDLPropActionEdit(ddl, action, parentEdit, parentOwner);
				if (info is ActionInfo<TextActionContent> text) return new TextActionEdit(text, action, parentEdit, parentOwner);
				if (info is ActionInfo<CommentActionContent> comment) return new CommentActionEdit(comment, action, parentEdit, parentOwner);
				if (info is ActionInfo<IfActionContent>) return new IfActionEdit(info, action, parentEdit, parentOwner);
				if (info == Actions.SyntaxError) return new SyntaxErrorActionEdit(Actions.SyntaxError, action, parentEdit, parentOwner);
				return new BlockActionEdit(info, action, parentEdit, parentOwner);
			}
		}

		/// <summary>
		/// The info argument is ignored. Only the Allow delegate, applied to the child's
		/// descriptor, decides.
		/// </summary>
		sealed record Descriptor(ActionHierarchyTypes HierarchyType, StatementParentAddTypes StatementParentAddType, Func<IHierarchyDescriptor, bool> Allow) : IHierarchyDescriptor
		{
			public bool AllowAddAction(ActionInfo info, IHierarchyDescriptor descriptor) { return Allow(descriptor); }
		}

		/// <summary>
		/// Lets a Dictionary serve as the ISet the selector expects. GetObject uses the indexer, so
		/// a missing key throws KeyNotFoundException.
		/// </summary>
		sealed class DescriptorSet : Dictionary<int, IHierarchyDescriptor>, ISet<int, IHierarchyDescriptor>
		{
			public bool Contains(int key) { return ContainsKey(key); }
			public IHierarchyDescriptor GetObject(int key) { return this[key]; }
			public bool TryGetObject(int key, out IHierarchyDescriptor value) { return TryGetValue(key, out value); }
		}

		sealed class MssqlActionService : ActionService
		{
			readonly SetSelector<ActionInfo, ISet<int, IHierarchyDescriptor>> m_selector = new SetSelector<ActionInfo, ISet<int, IHierarchyDescriptor>>(11);

			public MssqlActionService()
			{
				// Action infos with DDL property content pick their descriptor by object type. A
				// table is a Statement that takes clauses, and a column is a Clause that takes
				// nothing.
				var tables = new DescriptorSet
				{
					{ Table, new Descriptor(ActionHierarchyTypes.Statement, StatementParentAddTypes.Post, d => d.HierarchyType == ActionHierarchyTypes.Clause) },
					{ Column, new Descriptor(ActionHierarchyTypes.Clause, StatementParentAddTypes.Post, d => false) },
				};
				// Tables take clauses (their columns), IF takes clauses (THEN, ELSE), which take
				// statements; a comment saved into a statement goes before it, the others after.
				var clause = new DescriptorSet { { 0, new Descriptor(ActionHierarchyTypes.Clause, StatementParentAddTypes.Post, d => d.HierarchyType == ActionHierarchyTypes.Statement) } };
				// The other sets use key 0, which is the object type ObjectTypeLocalizer gives
				// actions without DDL content.
				var comment = new DescriptorSet { { 0, new Descriptor(ActionHierarchyTypes.Statement, StatementParentAddTypes.Previous, d => false) } };
				var ifs = new DescriptorSet { { 0, new Descriptor(ActionHierarchyTypes.Statement, StatementParentAddTypes.Post, d => d.HierarchyType == ActionHierarchyTypes.Clause) } };
				var statement = new DescriptorSet { { 0, new Descriptor(ActionHierarchyTypes.Statement, StatementParentAddTypes.Post, d => false) } };
				// Adding entries goes through the setter interface of the selector.
				var setter = (ISetSelectorSetter<ActionInfo, ISet<int, IHierarchyDescriptor>>)m_selector;
				// Gives every info exactly one set. DDL property infos get tables, Comment gets
				// comment, If gets ifs, THEN and ELSE blocks get clause, and everything else gets
				// statement.
				foreach (var info in Infos)
					setter.Add(info, info is ActionInfo<DDLPropActionContent> ? tables : info == Actions.Comment ? comment : info == Actions.If ? ifs
						: info == Actions.ThenBlock || info == Actions.ElseBlock ? clause : statement);
			}

			public override IInfoDictionary<short, ActionInfo> Infos { get { return ((IInfoDictionaryHolder<short, ActionInfo>)Actions).Dictionary; } }
			public override ActionEditFactory EditFactory { get; } = new EditFactory();
			public override SetSelector<ActionInfo, ISet<int, IHierarchyDescriptor>> HierarchySelector { get { return m_selector; } }
			public override ILocalizer<ModelAction, int> ActionTypeLocalizer { get; } = new Fn<ModelAction, int>(a => a.Info.Index);
			/// <summary>
			/// For a column action the last level is ("Id", Column), so this returns Column.
			/// Actions without DDL content return 0.
			/// </summary>
			public override ILocalizer<ModelAction, int> ObjectTypeLocalizer { get; } = new Fn<ModelAction, int>(a => a.Content is DDLActionContent ddl ? ddl.Obj.LastLevel.TypeIndex : 0);
			/// <summary>
			/// Returns null for actions without DDL content, which Main uses to leave the object
			/// blank.
			/// </summary>
			public override ILocalizer<ModelAction, string> ObjectNameLocalizer { get; } = new Fn<ModelAction, string>(a => a.Content is DDLActionContent ddl ? ddl.Obj.LastLevel.Index : null);
			public override ActionOverviewContent GetOverviewContent(ModelAction action) { return new ActionOverviewContent(); }
		}

		sealed class MssqlSchemaService : SchemaService
		{
			/// <summary>
			/// The levels of Obj("Orders", "Id") become "Orders.Id".
			/// </summary>
			public override ILocalizer<SearchLevels<string>, string> LevelsFullNameLocalizer { get; } = new Fn<SearchLevels<string>, string>(l => string.Join(".", l.Select(level => level.Index)));
			/// <summary>
			/// Any value other than Table gives "COLUMN", including 0.
			/// </summary>
			public override ILocalizer<int, string> TypeRawNameLocalizer { get; } = new Fn<int, string>(t => t == Table ? "TABLE" : "COLUMN");
			/// <summary>
			/// Every divisor lookup throws NotSupportedException, because the example has no
			/// database.
			/// </summary>
			public override Divisor GetDivisor(IScriptRunner conn) { throw new NotSupportedException("The example has no connection."); }
			public override Divisor GetDivisor(SchemaSnapshot snapshot) { throw new NotSupportedException("The example has no snapshot."); }
			public override Divisor GetDivisorFromSnapshotMetadata(OptionsStorage metadata) { throw new NotSupportedException("The example has no snapshot."); }
			public override string DefaultSyncGenerationDirectory { get { return "."; } }
			public override string DefaultSyncGenerationName { get { return "sync.sql"; } }
		}

		/// <summary>
		/// Wraps a delegate so that a lambda can serve wherever a Localizer is required.
		/// </summary>
		sealed class Fn<TIn, TOut> : Localizer<TIn, TOut>
		{
			readonly Func<TIn, TOut> m_func;
			public Fn(Func<TIn, TOut> func) { m_func = func; }
			public override TOut Localize(TIn value) { return m_func(value); }
		}
	}
}

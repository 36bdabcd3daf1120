/*
 * Exercises the action model on the MSSQL platform defined in ActionsPlatform. It covers
 * declarations and their configuration flags; id issuing, ordering and lookups in ActionContainer;
 * binary round trips of ModelAction trees; and ActionManager saving, including satellites placed
 * around their parent, group flags, save handlers, clones, and hierarchy and completeness checks.
 * It also covers the storages that keep locations, messages and conditions under saved ids, and
 * the viewers that flatten actions and messages into records. Helpers build actions either
 * directly (New, Ddl) or through edits (Text, Create), and Tree renders a saved tree as text so
 * that one assertion compares a whole structure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Actions.Storages.Infos;
using Quest.Schema.Common.Interfaces.Actions.Viewer;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Shared;
using Quest.Shared.Dictionary;
using Xunit;
using P = Quest.Schema.Common.Interfaces.Tests.ActionsPlatform;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class ActionsTests
	{
		const ProviderPlatforms Mssql = ProviderPlatforms.MSSQL;

		/// <summary>
		/// Has no members. It serves only as an object whose identity the storage test checks with
		/// Assert.Same.
		/// </summary>
		sealed class SchemaCondition : Condition<Divisor> { }

		/// <summary>
		/// "id:NAME" of an action, followed by its sub-actions in brackets.
		/// </summary>
		static string Tree(ModelAction action)
		{
			string text = action.Id + ":" + action.Info.Name;
			// Recurses through Select(Tree). For example, CREATE 1 holding SCRIPT 2 and IF 4, with
			// IF holding THEN 5, gives "1:CREATE(2:SCRIPT 4:IF(5:THEN))".
			return action.SubActions.Count == 0 ? text : text + "(" + string.Join(" ", action.SubActions.Select(Tree)) + ")";
		}

		static ModelAction New(ActionInfo info, int id, ActionContent content = null, params ModelAction[] subActions)
		{
			// Closes ModelAction<> over the info type's generic arguments, so an
			// ActionInfo<TextActionContent> yields a ModelAction<TextActionContent>. The info type
			// must be generic in a way that fits ModelAction<>.
			var type = typeof(ModelAction<>).MakeGenericType(info.GetType().GetGenericArguments());
			var action = (ModelAction)Activator.CreateInstance(type, info, content);
			// The id is set directly, bypassing a container's id issuing. Sub-actions are set only
			// when some are given, because setting an empty list throws for infos without
			// SupportSubActions.
			ActionEditCommonHelper.SetId(action, id);
			if (subActions.Length != 0)
				ActionEditCommonHelper.SetSubActions(action, subActions.ToList());
			return action;
		}

		static DDLPropActionContent Ddl(params string[] names)
		{
			var content = new DDLPropActionContent();
			ActionEditCommonHelper.SetObj(content, P.Obj(names));
			return content;
		}

		static TextActionEdit Text(ActionOwner owner, ActionInfo info, string text)
		{
			// The edit is created by its owner, a manager or a parent edit, and is later saved
			// through that same owner.
			var edit = (TextActionEdit)owner.CreateAction(info);
			edit.Text = text;
			return edit;
		}

		static DDLPropActionEdit Create(ActionOwner owner, params string[] names)
		{
			var edit = (DDLPropActionEdit)owner.CreateAction(P.Infos.Create);
			edit.SetObject(P.Obj(names));
			return edit;
		}

		static Message SyntaxError(string text)
		{
			var message = new Message(CommonMessages.Parser.SyntaxError);
			message.Add(CommonMsgArguments.ErrorText, text);
			return message;
		}

		[Fact]
		public void Declarations_BuildCommonInfosIntoOneDictionary()
		{
			var infos = ((IInfoDictionaryHolder<short, ActionInfo>)P.Infos).Dictionary;
			// Eleven infos in one dictionary, and looking up DropGroup by its index returns the
			// same instance the declarations expose.
			Assert.Equal(11, infos.Count);
			Assert.Same(P.Infos.DropGroup, infos[CommonScriptActions.Indexes.DropGroup]);
			Assert.All(infos, info => Assert.Equal(Mssql, info.Platform));
		}

		[Theory]
		[InlineData(CommonScriptActions.Indexes.Create, ActionConfiguration.SupportSubActions | ActionConfiguration.GroupAutoDelimiters)]
		[InlineData(CommonScriptActions.Indexes.Print, ActionConfiguration.GroupAutoDelimiters)]
		public void Declarations_FlagsDecideWhichActionsHoldSubActions(short index, ActionConfiguration configuration)
		{
			var info = ((IInfoDictionaryHolder<short, ActionInfo>)P.Infos).Dictionary[index];
			bool sub = (configuration & ActionConfiguration.SupportSubActions) != 0;
			Assert.Equal(configuration, info.Configuration);
			Assert.Equal(sub, info.SupportSubActions);

			var action = New(info, 1);
			// Null sub-actions are accepted for every info. An empty list is accepted only when
			// SupportSubActions is set, so CREATE takes it and PRINT throws.
			ActionEditCommonHelper.SetSubActions(action, null);
			var setEmpty = Record.Exception(() => ActionEditCommonHelper.SetSubActions(action, new List<ModelAction>()));
			Assert.Equal(sub, setEmpty == null);
		}

		[Fact]
		public void ActionContainer_KeepsOrderAndFindsActionsAtAnyDepth()
		{
			// Ids start at 5. The three GetNextId calls give 5, 6 and 7, so NextActionIndex
			// becomes 8 even though only two top-level actions are added.
			var container = new ActionContainer(5, Mssql);
			var print = New(P.Infos.Print, container.GetNextId(), new TextActionContent { Text = "a" });
			var table = New(P.Infos.Create, container.GetNextId(), Ddl("T"));
			var column = New(P.Infos.Create, container.GetNextId(), Ddl("T", "C"));
			ActionEditCommonHelper.SetSubActions(table, new List<ModelAction> { column });
			container.Add(print);
			Assert.Equal(new[] { "5:PRINT" }, container.Select(Tree));
			container.Add(table);
			Assert.Equal(new[] { "5:PRINT", "6:CREATE(7:CREATE)" }, container.Select(Tree));
			Assert.Equal(2, container.Count);
			Assert.Equal(8, container.NextActionIndex);

			ModelAction found;
			// TryGetPrimaryAction sees only top-level actions. TryGetAction searches any depth,
			// and TryGetPrimaryActionForAction maps nested id 7 to its root 6. A miss leaves the
			// out value null.
			Assert.True(container.TryGetPrimaryAction(6, out found));
			Assert.Equal("6:CREATE(7:CREATE)", Tree(found));
			Assert.False(container.TryGetPrimaryAction(7, out found));
			Assert.True(container.TryGetAction(7, out found));
			Assert.True(container.TryGetPrimaryActionForAction(7, out found));
			Assert.Equal(6, found.Id);
			Assert.False(container.TryGetAction(99, out found));
			Assert.False(container.TryGetPrimaryActionForAction(99, out found));
			Assert.Null(found);

			// Reorder takes every top-level id in the new order.
			container.Reorder(new List<int> { 6, 5 });
			Assert.Equal(new[] { 6, 5 }, container.Select(a => a.Id));
		}

		[Fact]
		public void ActionContainer_RefusesIdsNotIssuedAndReordersOfOtherCount()
		{
			var container = new ActionContainer(1, Mssql);
			// Id 0 lies below the start, and id 1 is the start but has not been issued yet. Only
			// an id returned by GetNextId is accepted, and only once.
			Assert.Throws<ArgumentException>(() => container.Add(New(P.Infos.Script, 0)));
			Assert.Throws<ArgumentException>(() => container.Add(New(P.Infos.Script, 1)));
			int id = container.GetNextId();
			container.Add(New(P.Infos.Script, id));
			Assert.Throws<ArgumentException>(() => container.Add(New(P.Infos.Script, id)));
			Assert.Throws<ArgumentNullException>(() => container.Reorder(null));
			// One action is held, so a two-id order is refused for its count.
			Assert.Throws<ArgumentException>(() => container.Reorder(new List<int> { 1, 2 }));
		}

		[Fact]
		public void ModelActionFormatter_RoundTripsTreeWithContents()
		{
			var ddl = Ddl("T");
			// A property value and BeginGroup are set so the round trip can show that content
			// details survive, not just the tree shape.
			ddl.GetPropertiesEdit()[P.Length] = new PropertyValue<int>(5);
			ddl.Configuration = ActionConfigurations.BeginGroup;
			var action = New(P.Infos.Create, 1, ddl,
				New(P.Infos.Script, 2, new TextActionContent { Text = "GRANT" }),
				New(P.Infos.Comment, 3, new CommentActionContent { Text = "a\r\nb", Type = CommentTypes.MultiLine }),
				New(P.Infos.If, 4, new IfActionContent { Condition = "@x > 1" }, New(P.Infos.ThenBlock, 5)));

			var formatter = new ModelAction.Formatter(Mssql);
			var stream = new MemoryStream();
			formatter.SerializeTo(action, new BinaryWriter(stream));
			// A null record follows the tree in the same stream. Reading it back as null, with the
			// position at the stream's end, shows that each record consumes exactly what was
			// written.
			formatter.SerializeTo(null, new BinaryWriter(stream));
			stream.Position = 0;
			var reader = new BinaryReader(stream);
			var copy = (ModelAction<DDLPropActionContent>)formatter.DeserializeFrom(reader);
			Assert.Null(formatter.DeserializeFrom(reader));
			Assert.Equal(stream.Length, stream.Position);

			Assert.Equal("1:CREATE(2:SCRIPT 3:COMMENT 4:IF(5:THEN))", Tree(copy));
			Assert.Equal(P.Obj("T"), copy.ContentTyped.Obj);
			Assert.True(copy.Content.BeginGroup);
			Assert.Equal(5, ((IPropertyValue<int>)copy.ContentTyped.GetPropertiesEdit()[P.Length]).Value);
			Assert.Equal("GRANT", ((TextActionContent)copy.SubActions[0].Content).Text);
			var commentCopy = (CommentActionContent)copy.SubActions[1].Content;
			// The text "a\r\nb" comes back split into the lines "a" and "b".
			Assert.Equal(new[] { "a", "b" }, commentCopy.Lines);
			Assert.Equal(CommentTypes.MultiLine, commentCopy.Type);
			Assert.Equal("@x > 1", ((IfActionContent)copy.SubActions[2].Content).Condition);
		}

		[Fact]
		public void ActionManager_SavesCreateWithSubActionAndSatellitesAroundIt()
		{
			var manager = P.NewManager();
			// The counter records ids of top-level actions saved from now on.
			manager.EnableActionCounter();
			var table = Create(manager, "T");
			table.SaveAction(Text(table, P.Infos.Script, "GRANT"));
			var comment = (CommentActionEdit)table.CreateAction(P.Infos.Comment);
			comment.Text = "c";
			table.SaveAction(comment);
			table.SaveAction(Text(table, P.Infos.Print, "after"));
			var before = Text(table, P.Infos.Print, "before");
			before.StatementParentAddType = StatementParentAddTypes.Previous;
			table.SaveAction(before);
			// Sub-actions saved on an unsaved table stay inside its edit until the table itself is
			// saved.
			Assert.Equal(0, manager.NewActions.Count);

			manager.SaveAction(table);

			// The comment, Previous by its descriptor, and the explicitly Previous print go first,
			// in saving order, with ids 1 and 2. SCRIPT stays inside CREATE because the table
			// accepts it. The "after" PRINT is rejected as a sub-action and goes after, so ids run
			// 1, 2, 3, the nested 4, then 5.
			Assert.Equal(new[] { "1:COMMENT", "2:PRINT", "3:CREATE(4:SCRIPT)", "5:PRINT" }, manager.NewActions.Select(Tree));
			Assert.Equal("before", ((TextActionContent)manager.NewActions.ElementAt(1).Content).Text);
			// The counter lists only top-level ids, so 4 is missing. A second call returns
			// nothing.
			Assert.Equal(new[] { 1, 2, 3, 5 }, manager.DisableActionCounter());
			Assert.Empty(manager.DisableActionCounter());
			Assert.Equal(6, manager.NewActions.NextActionIndex);
			Assert.False(table.IsNew);
			Assert.Equal("Action:CREATE Name:T Type:TABLE", table.ToString());
			Assert.Equal(4, ((IModelAction)table.SubActions.Single()).Id);
		}

		[Fact]
		public void ActionManager_ContinuesIdsOfOldContainerAndListsOldActionsFirst()
		{
			var old = P.NewManager();
			old.SaveAction(Text(old, P.Infos.Print, "old"));
			// The new manager continues ids after the old container, so its print gets 2.
			// GetChildren lists old actions first, while NewActions holds only the new one.
			var manager = P.NewManager(old.NewActions);
			manager.SaveAction(Text(manager, P.Infos.Print, "new"));
			Assert.Equal(new[] { "1:PRINT", "2:PRINT" }, manager.GetChildren().Select(Tree));
			Assert.Equal(new[] { "2:PRINT" }, manager.NewActions.Select(Tree));

			// With false, NewActions is null, but the old actions are still listed.
			var reader = new ActionManager(Mssql, P.NewStorages(), old.NewActions, false);
			Assert.Null(reader.NewActions);
			Assert.Equal(new[] { "1:PRINT" }, reader.GetChildren().Select(Tree));
		}

		[Fact]
		public void ActionManager_MarksOnlyTheNextSavedActionWithGroupFlags()
		{
			var manager = P.NewManager();
			manager.SetNextSavedBeginGroup();
			manager.SaveAction(Text(manager, P.Infos.Print, "1"));
			manager.SetNextSavedEndGroup();
			manager.SaveAction(Text(manager, P.Infos.Print, "2"));
			manager.SaveAction(Text(manager, P.Infos.Print, "3"));

			var edits = manager.NewActions.Select(a => (TextActionEdit)manager.CreateActionEdit(a.Info, a)).ToList();
			// Each pending flag applies to the next saved action only. Print 1 begins the group,
			// print 2 ends it, and print 3 has neither.
			Assert.Equal(new[] { true, false, false }, edits.Select(e => e.BeginGroup));
			Assert.Equal(new[] { false, true, false }, edits.Select(e => e.EndGroup));
			// A saved action's configuration is refused. On a new edit, the flags combine and
			// clear bit by bit, leaving only EndGroup.
			Assert.Throws<ApplicationException>(() => edits[0].SetConfiguration(ActionConfigurations.EndGroup, true));

			var edit = manager.CreateAction(P.Infos.Print);
			edit.SetConfiguration(ActionConfigurations.BeginGroup | ActionConfigurations.EndGroup, true);
			edit.SetConfiguration(ActionConfigurations.BeginGroup, false);
			Assert.Equal(ActionConfigurations.EndGroup, edit.Content.Configuration);
		}

		[Theory]
		[InlineData(SavingActionStatuses.NoSave, new string[0])]
		[InlineData(SavingActionStatuses.SavePreviousAndPostActionsOnly, new[] { "1:SCRIPT", "2:COMMENT", "3:PRINT" })]
		public void ActionManager_SaveHandlerDecidesWhatIsSaved(SavingActionStatuses status, string[] saved)
		{
			var manager = P.NewManager();
			// The handler decides only for CREATE; every other edit saves normally.
			manager.SetSaveHandling(edit => edit.Info == P.Infos.Create ? status : SavingActionStatuses.Save);
			var table = Create(manager, "T");
			table.Messages.Add(SyntaxError("x"));
			table.SaveAction(Text(table, P.Infos.Script, "GRANT"));
			table.SaveAction(table.CreateAction(P.Infos.Comment));
			table.SaveAction(Text(table, P.Infos.Print, "p"));

			manager.SaveAction(table);

			// NoSave keeps nothing. SavePreviousAndPostActionsOnly drops the CREATE but keeps its
			// satellites at top level with ids 1 to 3, and the table stays new in both cases.
			Assert.Equal(saved, manager.NewActions.Select(Tree));
			Assert.True(table.IsNew);
			if (saved.Length != 0)
			{
				var first = manager.NewActions.First();
				// Only the table had a message added, yet the first saved satellite's edit is
				// expected to carry exactly one.
				Assert.Single(manager.CreateActionEdit(first.Info, first).Messages);
			}
		}

		[Fact]
		public void ActionManager_SavesClonedEditAsNewTree()
		{
			var manager = P.NewManager();
			var table = Create(manager, "T");
			table.Properties[P.Length] = new PropertyValue<int>(5);
			table.SaveAction(Text(table, P.Infos.Script, "GRANT"));
			manager.SaveAction(table);

			var saved = manager.NewActions.Single();
			var edit = (DDLPropActionEdit)manager.CreateActionEdit(saved.Info, saved);
			Assert.Equal(5, ((IPropertyValue<int>)edit.Properties[P.Length]).Value);
			// Clone(null) gives a new edit whose saving builds a fresh tree with ids 3 and 4.
			// Changing Length on the clone to 6 leaves the original edit at 5.
			var clone = (DDLPropActionEdit)edit.Clone(null);
			Assert.True(clone.IsNew);
			clone.Properties[P.Length] = new PropertyValue<int>(6);
			manager.SaveAction(clone);

			Assert.Equal(new[] { "1:CREATE(2:SCRIPT)", "3:CREATE(4:SCRIPT)" }, manager.NewActions.Select(Tree));
			var copy = (ModelAction<DDLPropActionContent>)manager.NewActions.Last();
			Assert.Equal("GRANT", ((TextActionContent)copy.SubActions[0].Content).Text);
			Assert.Equal(6, ((IPropertyValue<int>)copy.ContentTyped.GetPropertiesEdit()[P.Length]).Value);
			Assert.Equal(5, ((IPropertyValue<int>)edit.Properties[P.Length]).Value);
		}

		[Fact]
		public void ActionManager_RefusesActionsOutOfHierarchyOrIncomplete()
		{
			var manager = P.NewManager();
			// A THEN block at top level is refused as out of hierarchy, and so is a column CREATE,
			// whose Clause descriptor the manager does not accept.
			var outOfHierarchy = Assert.Throws<ApplicationException>(() => manager.SaveAction(manager.CreateAction(P.Infos.ThenBlock)));
			Assert.Contains("out of hierarchy", outOfHierarchy.Message);
			Assert.Throws<ApplicationException>(() => manager.SaveAction(Create(manager, "T", "C")));

			// Content checks also refuse an IF without a condition and a DROP without an object.
			var emptyIf = Assert.Throws<ApplicationException>(() => manager.SaveAction(manager.CreateAction(P.Infos.If)));
			Assert.Contains("empty condition", emptyIf.Message);
			var noObject = Assert.Throws<ApplicationException>(() => manager.CreateAction(P.Infos.Drop).GenerateAction());
			Assert.Contains("empty DDL object", noObject.Message);
			// Refused saves consume no ids: the next index stays 1.
			Assert.Equal(0, manager.NewActions.Count);
			Assert.Equal(1, manager.NewActions.NextActionIndex);

			var print = Text(manager, P.Infos.Print, "p");
			// Editable properties cannot be saved before the action is, and a saved edit cannot
			// generate its action again.
			Assert.Throws<ArgumentException>(() => print.SaveEditableProperties());
			manager.SaveAction(print);
			Assert.Throws<ApplicationException>(() => ((IActionEdit)print).GenerateAction());
			var factory = GlobalServices.Get<ActionService>(Mssql).EditFactory;
			// The factory refuses to pair the Script info with the saved PRINT action.
			Assert.Throws<ArgumentException>(() => factory.Generate(P.Infos.Script, manager.NewActions.Single(), null, manager));
		}

		[Fact]
		public void Storages_KeepEditablePropertiesUnderTheSavedActionId()
		{
			var manager = P.NewManager();
			var condition = new SchemaCondition();
			var message = SyntaxError("near GO");
			var print = Text(manager, P.Infos.Print, "p");
			// Location, message and condition are set before saving, then stored under the id the
			// print receives.
			print.Location.Value = new ScriptLocation(10, 5);
			print.Messages.Add(message);
			print.SpecCondition.Value = condition;
			manager.SaveAction(print);
			manager.SaveAction(Text(manager, P.Infos.Print, "q"));

			var saved = manager.NewActions.Select(a => (TextActionEdit)manager.CreateActionEdit(a.Info, a)).ToList();
			Assert.Equal(new ScriptLocation(10, 5), saved[0].Location.Value);
			Assert.Same(message, saved[0].Messages.Single());
			Assert.Same(condition, saved[0].SpecCondition.Value);
			var fresh = (TextActionEdit)manager.CreateAction(P.Infos.Print);
			// The second saved print and a new edit both see empty values, so storage entries
			// belong only to the id they were saved under.
			foreach (var other in new[] { saved[1], fresh })
			{
				Assert.Equal(ScriptLocation.Empty, other.Location.Value);
				Assert.Empty(other.Messages);
				Assert.Null(other.SpecCondition.Value);
			}

			var withoutStorages = new ActionManager(Mssql, new StorageCollection(StorageInfos.Dictionary), null, true);
			var edit = (TextActionEdit)withoutStorages.CreateAction(P.Infos.Print);
			// Without registered storages, the edit gets the shared default, which throws when a
			// value is written to it.
			Assert.Same(StorageInfos.ScriptLocations.Default, edit.Location);
			Assert.Throws<ApplicationException>(() => edit.Location.Value = new ScriptLocation(1, 1));
		}

		[Fact]
		public void ActionContainerViewer_FlattensActionsAndGivesOverviews()
		{
			var manager = P.NewManager();
			manager.SetNextSavedBeginGroup();
			manager.SaveAction(Text(manager, P.Infos.Print, "first"));
			var table = Create(manager, "T");
			table.Properties[P.Length] = new PropertyValue<int>(5);
			table.SaveAction(Create(table, "T", "C"));
			manager.SaveAction(table);
			var comment = (CommentActionEdit)manager.CreateAction(P.Infos.Comment);
			comment.Type = CommentTypes.SingleLine;
			manager.SetNextSavedBeginGroup();
			manager.SetNextSavedEndGroup();
			manager.SaveAction(comment);
			manager.SetNextSavedEndGroup();
			manager.SaveAction(Text(manager, P.Infos.Print, "last"));

			var viewer = new ActionContainerViewer(Mssql, manager.NewActions);
			// Each record gives id, parent id, action type, object type, name and configuration.
			// The nested column C has parent 2, the other actions have -1, and the Table and
			// Column types appear as 16384 and 32768.
			var records = viewer.GetActions().Select(r => string.Join(" ", r.Id, r.ParentId, r.ActionType, r.ObjType, r.Name, r.Configuration));
			Assert.Equal(new[]
			{
				"1 -1 -8 0  None",
				"2 -1 -2 16384 T None",
				"3 2 -2 32768 C None",
				"4 -1 -6 0  BeginGroup, EndGroup",
				"5 -1 -8 0  None",
			}, records);

			// CREATE T carries the Length property, while the column CREATE has none. An unknown
			// id throws KeyNotFoundException, and a null container gives no records.
			var properties = ((PropActionOverviewContent)viewer.GetOverviewContent(2)).Properties.Single();
			Assert.Same(P.Length, properties.Property);
			Assert.Empty(((PropActionOverviewContent)viewer.GetOverviewContent(3)).Properties);
			Assert.Equal(CommentTypes.SingleLine, ((CommentActionOverviewContent)viewer.GetOverviewContent(4)).Type);
			Assert.Throws<KeyNotFoundException>(() => viewer.GetOverviewContent(99));
			Assert.Empty(new ActionContainerViewer(Mssql, null).GetActions());
		}

		[Fact]
		public void MessageContainerViewer_GivesOneRecordPerMessageWithItsText()
		{
			var container = new MessageContainer<int>
			{
				{ 1, new MessageList { SyntaxError("near GO"), new Message(CommonMessages.Validation.UnknownActionForServerVersion) } },
				{ 2, new MessageList { new Message(CommonMessages.Parser.DifferentCountOfForeignKeyColumns) } },
			};

			var records = new MessageContainerViewer<int>(container, new MessageRecordFactory<int>(P.MessageTexts)).GetMessages();
			// One record per message, keyed by its container key, so key 1 appears twice for its
			// two messages.
			Assert.Equal(new[] { 1, 1, 2 }, records.Select(r => r.Key));
			Assert.Equal(new[]
			{
				"Syntax error: near GO",
				"The action is not known for this server version.",
				"The foreign key has a different number of referencing and referenced columns.",
			}, records.Select(r => r.Text));

			var unlocalized = new MessageContainerViewer<int>(container).GetMessages();
			Assert.Equal(3, unlocalized.Count());
			// Without a record factory, reading Text throws. A null container gives null rather
			// than an empty sequence, unlike ActionContainerViewer.
			Assert.Throws<ApplicationException>(() => unlocalized.First().Text);
			Assert.Null(new MessageContainerViewer<int>(null).GetMessages());
		}
	}
}

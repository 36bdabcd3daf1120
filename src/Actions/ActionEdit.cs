/*
 * Wraps one model action, or one not yet created, in an editable form that holds its own copy of
 * the action's typed content, a lazily built list of sub-action edits, and location, message and
 * condition objects taken from a storage collection. Changes go to the copied content, and for a
 * new edit GenerateAction runs a per-type check and then builds a ModelAction from a further copy
 * of that content. Saving and editable-property requests are passed up to parent edits or to the
 * owner given at construction. Cloning copies the content, clones every sub-action under the new
 * edit and binds storages from the original. Subclasses fix the content type, expose typed
 * accessors and add their own creation checks.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.Actions.Contents.Groups;
using Quest.Schema.Common.Interfaces.Actions.Contents.Interactive;
using Quest.Schema.Common.Interfaces.Actions.Contents.Regular.Add;
using Quest.Schema.Common.Interfaces.Actions.Contents.Regular.Build;
using Quest.Schema.Common.Interfaces.Actions.Contents.Regular.DDL;
using Quest.Schema.Common.Interfaces.Actions.Contents.Regular.DMLCursor;
using Quest.Schema.Common.Interfaces.Actions.Contents.Regular.PLSQL;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.Interfaces.Actions.Storages;
using Quest.Schema.Common.Interfaces.Actions.Storages.Infos;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Schema.Common.Interfaces.SuspendedActions;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared;
using Quest.Shared.Collections;
using Quest.Shared.Dictionary;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Interfaces.Actions
   {
   /// <summary>
   /// TContent needs a parameterless constructor because a new edit, with no model action, starts
   /// from an empty content object.
   /// </summary>
   public abstract class ActionEdit<TContent> : ActionOwner, IActionEdit where TContent : ActionContent, new()
      {
      private readonly ActionInfo m_info;
      /// <summary>
      /// Null while the edit is new; GenerateAction sets it, and IsNew, the storage id and
      /// IModelAction.Id all depend on it.
      /// </summary>
      private ModelAction m_action;
      private readonly IActionEdit m_parentEdit;
      private readonly TContent m_content;
      /// <summary>
      /// Built on first use of SubActions or DirectSaveAction; SubActionsCount reads it only if it
      /// is already built.
      /// </summary>
      private readonly ThreadSafeObjectHolder<IList<IActionEdit>> m_subActions;
      /// <summary>
      /// Required owner; it receives SaveEditableProperties and stands in as ParentOwner for edits
      /// with no parent edit.
      /// </summary>
      private readonly ActionOwner m_parentOwner;

      /// <summary>
      /// These three stay null until IStoragesModelActionEdit.Initialize binds them.
      /// </summary>
      private EditableObject<ScriptLocation>  m_location;
      private EditableMessageList<int>        m_messages;
      private EditableObject<Condition<Divisor>> m_specCondition;
      private StatementParentAddTypes m_statementParentAddType;

      public abstract IActionEdit Clone(IActionEdit newParent);

      /// <summary>
      /// Chained by both constructors so the sub-action factory is set up once. The factory reads
      /// m_action when it first runs, not at construction: infos without sub-action support get the
      /// shared NullList, a new edit gets an empty list, and otherwise each model sub-action is
      /// wrapped through CreateActionEdit in its original order.
      /// </summary>
      private ActionEdit()
         {
         m_subActions = new ThreadSafeObjectHolder<IList<IActionEdit>>(() =>
            {
            if (!Info.SupportSubActions)
               return NullList<IActionEdit>.Instance;

            if (m_action == null)
               return new List<IActionEdit>();

            var subActionEdits = new List<IActionEdit>(m_action.SubActions.Count);

            foreach (var subAction in m_action.SubActions)
               subActionEdits.Add(CreateActionEdit(subAction.Info, subAction));

            return subActionEdits;
            });
         }

      /// <summary>
      /// Info and parentOwner are required, while parentEdit may be null. A given action must carry
      /// the same info. Content is copied from the action, so the edit works on its own content
      /// object.
      /// </summary>
      protected ActionEdit(ActionInfo info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner) : this()
         {
         if (info == null)
            throw new ArgumentNullException("info");

         if (action != null && action.Info != info)
            throw new ArgumentException("Argument info must be equals with action property Info", "info");

         if (parentOwner == null)
            throw new ArgumentNullException("parentOwner");

         m_parentOwner = parentOwner;

         m_action = action;
         m_parentEdit = parentEdit;
         m_info = info;

         if (m_action == null)
            m_content = new TContent();
         else
            m_content = (TContent) m_action.Content.Copy();
         }

      /// <summary>
      /// m_action is not carried over, so every clone is a new edit, and Initialize below therefore
      /// keys its storage objects with id -1.
      /// </summary>
      protected ActionEdit(ActionEdit<TContent> original, IActionEdit newParent) : this()
         {
         m_parentOwner = original.m_parentOwner;
       
         m_parentEdit = newParent;
         m_info = original.m_info;
         m_content = (TContent) original.Content.Copy();

         // Reading original.SubActions builds the original's lazy list if it was not built yet;
         // each clone gets this edit as parent.
         foreach (var subAction in original.SubActions)
            SaveAction(subAction.Clone(this));

         ((IStoragesModelActionEdit) this).Initialize(original.Storages);
         }

      public override IInfoDictionary<short, ActionInfo> Infos { get { return m_info.Dictionary; } }
      public override ProviderPlatforms Platform { get { return Info.Platform; } }
      /// <summary>
      /// Default type index; DDL edits replace it with their object's type, and the hierarchy
      /// lookups below key on it.
      /// </summary>
      public override int TypeIndex { get { return 0; } }

      public bool IsNew { get { return m_action == null; } }

      public ActionInfo Info { get { return m_info; } }

      public IActionEdit Parent { get { return m_parentEdit; } }

      IActionEdit IActionEdit.Parent { get { return Parent; } }

      public TContent Content { get { return m_content; } }

      ActionContent IModelAction.Content { get { return Content; } }

      public IList<IActionEdit> SubActions { get { return m_subActions.Value; } }

      IEnumerable< IModelAction > IModelAction.SubActions { get { return SubActions.Convert< IActionEdit, IModelAction >(); } }

      /// <summary>
      /// Gives the count without building the list: the built list's count if there is one, 0 for a
      /// new edit, otherwise the model action's count.
      /// </summary>
      public int SubActionsCount
         {
         get
            {
            if (m_subActions.IsInitialized)
               return m_subActions.Value.Count;

            if (m_action == null)
               return 0;

            return m_action.SubActions.Count;
            }
         }

      public override bool IsContainer { get { return false; } }
      public bool BeginGroup { get { return Content.BeginGroup; } }
      public bool EndGroup { get { return Content.EndGroup; } }

      public EditableObject<ScriptLocation> Location { get { return m_location; } }
      public EditableMessageList<int> Messages { get { return m_messages; } }
      public EditableObject<Condition<Divisor>> SpecCondition { get { return m_specCondition; } }
      public StatementParentAddTypes StatementParentAddType { get { return m_statementParentAddType; }  set { m_statementParentAddType = value; } }

      protected sealed override IActionEdit ChildrenEditParent { get { return this; } }
      /// <summary>
      /// Prefers the parent edit, so requests climb through enclosing edits and reach m_parentOwner
      /// only at the top.
      /// </summary>
      internal sealed override ActionOwner ParentOwner { get { return (ActionOwner) m_parentEdit ?? m_parentOwner; } }

      protected ModelAction Action { get { return m_action; } }

      /// <summary>
      /// Looks up the descriptor set for this info and returns the entry for TypeIndex, or null
      /// when the set has none.
      /// </summary>
      public sealed override IHierarchyDescriptor GetHierarchyDescriptor()
         {
         if(HierarchySelector.GetSet(Info).Contains(TypeIndex))
            return HierarchySelector.GetSet(Info).GetObject(TypeIndex);

         return null;
         }

      /// <summary>
      /// True only when a descriptor set and a root descriptor exist for this info and type, and
      /// some already loaded suspended action is allowed under that root; an unloaded suspended
      /// list gives false and is not loaded here.
      /// </summary>
      public bool HasSuspendedSubActions
         {
         get
            {
            ISet<int, IHierarchyDescriptor> descriptors;

            if(!HierarchySelector.TryGetSet(Info, out descriptors))
               return false;

            IHierarchyDescriptor rootDescriptor;

            if(!descriptors.TryGetObject(TypeIndex, out rootDescriptor))
               return false;

            if(m_suspendedActions.IsInitialized)
               foreach(var potentialSubActionEdit in m_suspendedActions.Value)
                  if(rootDescriptor.AllowAddAction(potentialSubActionEdit.Info, potentialSubActionEdit.GetHierarchyDescriptor()))
                     return true;

            return false;
            }
         }

      public void SaveEditableProperties()
         {
         SaveEditableProperties(this);
         }

      /// <summary>
      /// Goes straight to m_parentOwner rather than through ParentOwner, so parent edits are
      /// skipped for this call.
      /// </summary>
      protected internal sealed override void SaveEditableProperties(IActionEdit actionEdit)
         {
         m_parentOwner.SaveEditableProperties(actionEdit);
         }

      /// <summary>
      /// Unlike SaveEditableProperties, this climbs through ParentOwner, so each parent edit
      /// handles it in turn.
      /// </summary>
      internal override SavingActionStatuses SaveHandling(IActionEdit edit)
         {
         return ParentOwner.SaveHandling(edit);
         }

      /// <summary>
      /// Only a new edit's configuration can change; an existing one throws ApplicationException.
      /// </summary>
      public void SetConfiguration(ActionConfigurations configuration, bool enable)
         {
         if (!IsNew)
            throw new ApplicationException("Can be changed only in new action");

         ActionEditCommonHelper.SetConfiguration(Content, configuration, enable);
         }

      /// <summary>
      /// Builds the lazy list if needed, rejects an edit already in it, and appends at the end.
      /// </summary>
      protected override void DirectSaveAction(IActionEdit actionEdit)
         {
         if (m_subActions.Value.Contains(actionEdit))
            throw new ApplicationException("Try add already aded sub action");

         m_subActions.Value.Add(actionEdit);
         }

      /// <summary>
      /// Runs inside GenerateAction before the action is built; an override blocks creation by
      /// throwing, and the default accepts everything.
      /// </summary>
      protected virtual void CheckBeforeCreateAction()
         {
         }

      /// <summary>
      /// Adds each message to the first satellite edit; this edit's own list is not cleared here.
      /// </summary>
      protected override void MoveEditableProperties(IActionEdit firstSatelliteActionEdit)
         {
         foreach (Message message in Messages)
            firstSatelliteActionEdit.Messages.Add(message);
         }

      //----------------------------------------------------------------
      protected ModelAction GenerateAction(ActionInfo info, TContent content)
         {
         // The cast throws InvalidCastException if info is not an ActionInfo<TContent>.
         return new ModelAction<TContent>((ActionInfo<TContent>) info, content);
         }

      ModelAction IActionEdit.Action { get { return Action; } }

      IEnumerable<IActionEdit> IActionEdit.SubActions
         {
         get
            {
            foreach(IActionEdit actionEdit in SubActions)
               yield return actionEdit;
            }
         }

      /// <summary>
      /// Order matters: the IsNew check stops a second generation, the check hook can abort, and a
      /// fresh copy keeps the new action from sharing the edit's content object. After this IsNew
      /// is false.
      /// </summary>
      void IActionEdit.GenerateAction()
         {
         if(!IsNew)
            throw new ApplicationException("Can't generate action for not new action edit");

         CheckBeforeCreateAction();

         var content = (TContent) Content.Copy();
         m_action = GenerateAction(Info, content);
         }

      /// <summary>
      /// -1 for a new edit, the same id Initialize uses to key storage objects for it.
      /// </summary>
      int IModelAction.Id { get { return Action != null ? Action.Id : -1; } }

      ActionInfo IModelAction.Info { get { return m_info; } }
      //----------------------------------------------------------------

      //----------------------------------------------------------------
      void IStoragesModelActionEdit.Initialize(StorageCollection storages)
         {
         // A new edit uses -1, for example a clone; an existing one uses its action's id, so its
         // stored location, messages and condition are fetched.
         var id = -1;

         if (!IsNew)
            id = Action.Id;

         m_location = storages.GetEditObject<int, EditableObject<ScriptLocation>>(StorageInfos.ScriptLocations, id);
         m_messages = storages.GetEditObject<int, EditableMessageList<int>>(StorageInfos.ActionMessages, id);
         m_specCondition = storages.GetEditObject<int, EditableObject<Condition<Divisor>>>(StorageInfos.SpecConditions, id);
         Storages = storages;
         }

      /// <summary>
      /// Writes the current objects under the id the caller gives, which need not be the id
      /// Initialize read them with.
      /// </summary>
      void IStoragesModelActionEdit.FillStorages(int id, StorageCollection storages)
         {
         storages.SetEditObject(StorageInfos.ScriptLocations, id, m_location);
         storages.SetEditObject(StorageInfos.ActionMessages, id, m_messages);
         storages.SetEditObject(StorageInfos.SpecConditions, id, m_specCondition);
         }
      //----------------------------------------------------------------
      }

   /// <summary>
   /// Plain content with no extra accessors or creation check.
   /// </summary>
   public sealed class BlockActionEdit : ActionEdit<ActionContent>
      {
      public BlockActionEdit( ActionInfo info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner ) : base( info, action, parentEdit, parentOwner )
         {
         }

      private BlockActionEdit( BlockActionEdit original, IActionEdit newParent ) : base( original, newParent )
         {
         }

      public override IActionEdit Clone( IActionEdit newParent ) { return new BlockActionEdit( this, newParent ); }
      }

   public sealed class SyntaxErrorActionEdit : ActionEdit<ActionContent>
      {
      /// <summary>
      /// Takes only an ActionInfo&lt;ActionContent&gt;, unlike BlockActionEdit, which takes any
      /// ActionInfo.
      /// </summary>
      public SyntaxErrorActionEdit( ActionInfo<ActionContent> info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner ) : base( info, action, parentEdit, parentOwner )
         {
         }

      private SyntaxErrorActionEdit( ActionEdit<ActionContent> original, IActionEdit newParent ) : base( original, newParent )
         {
         }

      public override IActionEdit Clone( IActionEdit newParent ) { return new SyntaxErrorActionEdit( this, newParent ); }
      }

   public class TextActionEdit : ActionEdit<TextActionContent>
      {
      public TextActionEdit(ActionInfo<TextActionContent> info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner) : base(info, action, parentEdit, parentOwner)
         {
         }
      /// <summary>
      /// Protected so derived edits can chain their own clone constructors to it.
      /// </summary>
      protected TextActionEdit(ActionEdit<TextActionContent> original, IActionEdit newParent) : base(original, newParent)
         {
         }

      public string Text
         {
         get { return Content.Text; }
         set { Content.Text = value; }
         }

      public override IActionEdit Clone( IActionEdit newParent ) { return new TextActionEdit( this, newParent ); }
      }

   public class IfActionEdit : ActionEdit<IfActionContent>
      {
      public IfActionEdit( ActionInfo info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner ) : base( info, action, parentEdit, parentOwner )
         {
         }

      public IfActionEdit( ActionEdit<IfActionContent> original, IActionEdit newParent ) : base( original, newParent )
         {
         }

      public string Condition
         {
         get { return Content.Condition; }
         set { Content.Condition = value; }
         }

      public override IActionEdit Clone( IActionEdit newParent ) { return new IfActionEdit( this, newParent ); }

      /// <summary>
      /// A null or empty condition blocks creation of the If action.
      /// </summary>
      protected override void CheckBeforeCreateAction()
         {
         if (string.IsNullOrEmpty(Content.Condition))
            throw new ApplicationException("Trying create If action with empty condition");
         }
      }

   public sealed class CommentActionEdit : ActionEdit<CommentActionContent>
      {
      public CommentActionEdit( ActionInfo<CommentActionContent> info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner ) : base( info, action, parentEdit, parentOwner )
         {
         }

      public CommentActionEdit( ActionEdit<CommentActionContent> original, IActionEdit newParent ) : base( original, newParent )
         {
         }

      /// <summary>
      /// These members read or write the copied content; nothing reaches a model action until
      /// GenerateAction copies it.
      /// </summary>
      public String Text
         {
         get { return Content.Text; }
         set { Content.Text = value; }
         }

      public CommentTypes Type
         {
         get { return Content.Type; }
         set { Content.Type = value; }
         }

      public bool IsEmpty { get { return Content.IsEmpty; } }
      public bool IsMultiLine { get { return Content.IsMultiLine; } }
      public string[] Lines { get { return Content.Lines; } }

      public override IActionEdit Clone( IActionEdit newParent ) { return new CommentActionEdit( this, newParent ); }
      }

   public class DDLActionEdit<TContent> : ActionEdit<TContent>, IDDLActionEdit where TContent : DDLActionContent, new()
      {
      public DDLActionEdit( ActionInfo info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner ) : base( info, action, parentEdit, parentOwner )
         {
         }

      protected DDLActionEdit( DDLActionEdit<TContent> original, IActionEdit newParent ) : base( original, newParent )
         {
         }

      public SearchLevels<string> Obj { get { return Content.Obj; } }

      /// <summary>
      /// Uses the type of the object's last level, falling back to the base value 0 while Obj is
      /// unset, which changes the hierarchy descriptor chosen.
      /// </summary>
      public override int TypeIndex
         {
         get
            {
            return Content.Obj == null ? base.TypeIndex : Content.Obj.LastLevel.TypeIndex;
            }
         }

      public void SetObject(SearchLevels<string> obj) { ActionEditCommonHelper.SetObj( Content, obj ); }

      public override string ToString()
         {
         // Builds the text from the schema service of this edit's platform, localizing the full
         // object name and the last level's type.
         var schema = GlobalServices.Get<SchemaService>(Platform);

         return
            $"Action:{Info} " +
            $"Name:{schema.LevelsFullNameLocalizer.Localize(Content.Obj)} " + 
            $"Type:{schema.TypeRawNameLocalizer.Localize(Content.Obj.LastLevel.TypeIndex)}";
         }

      public override IActionEdit Clone( IActionEdit newParent )
         {
         return new DDLActionEdit< TContent >( this, newParent );
         }

      /// <summary>
      /// A DDL action cannot be created until its object is set.
      /// </summary>
      protected override void CheckBeforeCreateAction()
         {
         if (Content.Obj == null)
            throw new ApplicationException("Trying create DDL action with empty DDL object property");
         }
      }

   public sealed class DDLPropActionEdit : DDLActionEdit<DDLPropActionContent>, IPropertyHolder
      {
      /// <summary>
      /// Built lazily from the content by CreatePropertiesMethod, which needs Obj to be set first.
      /// </summary>
      private readonly ThreadSafeObjectHolder<IPropertyCollection> m_properties;

      public DDLPropActionEdit( ActionInfo<DDLPropActionContent> info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner ) : base( info, action, parentEdit, parentOwner )
         {
         m_properties = new ThreadSafeObjectHolder< IPropertyCollection >( CreatePropertiesMethod );
         }

      private DDLPropActionEdit( DDLPropActionEdit original, IActionEdit newParent ) : base( original, newParent )
         {
         m_properties = new ThreadSafeObjectHolder< IPropertyCollection >( CreatePropertiesMethod );

         // The copied content carries a copy of the properties; the clone takes them at once only
         // if the original had loaded them, otherwise it builds them lazily from that content.
         if( original.m_properties.IsInitialized )
            m_properties.SetDirectly( Content.GetPropertiesEdit() );
         }

      bool IPropertyHolder.IsFake { get { return false; } }

      public IPropertyCollection Properties { get { return m_properties.Value; } }

      public override IActionEdit Clone( IActionEdit newParent ) { return new DDLPropActionEdit( this, newParent ); }

      /// <summary>
      /// Yields only DDLPropActionEdit sub-actions, in list order; with filters, a child is kept
      /// only if BitWorker.ContainsBitMask accepts its last-level type index against them.
      /// </summary>
      IEnumerable<IPropertyHolder> IPropertyHolder.GetChildren( params int[] filters )
         {
         if (filters.Length == 0)
            {
            foreach( IActionEdit actionEdit in SubActions )
               if(actionEdit is DDLPropActionEdit)
                  yield return actionEdit as IPropertyHolder;
            }
         else
            {
            foreach(IActionEdit actionEdit in SubActions )
               if (actionEdit is DDLPropActionEdit)
                  if (BitWorker.ContainsBitMask(((DDLPropActionEdit) actionEdit).Content.Obj.LastLevel.TypeIndex, filters))
                     yield return actionEdit as IPropertyHolder;
            }
         }

      public string Name { get { return Content.Obj.LastLevel.Index; } }
      IPropertyHolder IPropertyHolder.Parent { get { return Parent as IPropertyHolder; } }
      /// <summary>
      /// Uses the parent edit's last-level type when the parent has DDL content; otherwise the
      /// second-to-last level of this object, e.g. level 1 of a three-level Obj; with a single
      /// level it gives 0.
      /// </summary>
      public int ParentTypeIndex { get { return Parent != null && Parent.Content is DDLActionContent ? ((DDLActionContent) Parent.Content).Obj.LastLevel.TypeIndex : (Content.Obj.Count > 1 ? Content.Obj[Content.Obj.Count - 2].TypeIndex : 0); } }
      public bool IsBroken { get { return false; } }

      /// <summary>
      /// Null yields null and string levels come back as they are; any other kind of levels throws
      /// ArgumentException.
      /// </summary>
      public SearchLevels<string> ResolveLevels( SearchLevels levels )
         {
         if(levels == null)
            return null;

         var stringLevels = levels as SearchLevels<string>;

         if(stringLevels != null)
            return stringLevels;

         throw new ArgumentException("Try resolve id ref field in action", "levels");
         }

      /// <summary>
      /// Same rules as ResolveLevels, but the string levels are converted with ToStrongTyped.
      /// </summary>
      public SearchLevels<string> ResolveLevelsToStrong( SearchLevels levels )
         {
         if (levels == null)
            return null;

         var stringLevels = levels as SearchLevels<string>;

         if (stringLevels != null)
            return stringLevels.ToStrongTyped();

         throw new ArgumentException("Try resolve id ref field in action", "levels");
         }

      /// <summary>
      /// Returns a clone rather than the content's own Obj.
      /// </summary>
      public SearchLevels<string> GetSearchLevels() { return Content.Obj.Clone(); }
      public SearchLevels<string> GetStrongSearchLevels() { return Content.Obj.ToStrongTyped(); }
         
      /// <summary>
      /// Factory for the lazy properties; it throws if it first runs before Obj is set.
      /// </summary>
      private IPropertyCollection CreatePropertiesMethod()
         {
         if (Content.Obj == null)
            throw new ApplicationException("Must set Obj first");

         return Content.GetPropertiesEdit();
         }
      }
   }

/*
 * Collects edited model actions and places them into a hierarchy of owners, ending in an
 * ActionManager that stores them. A caller creates edits through an owner and then calls
 * SaveAction; that owner's SaveHandling decides whether the edit is stored, skipped, or only its
 * suspended satellite edits are carried on. Each edit is itself an ActionOwner, so it keeps its
 * own suspended children and any satellites it could not place yet. When the parent's hierarchy
 * descriptor accepts an edit, its Previous satellites are saved first, then the edit through
 * DirectSaveAction, then its Post satellites. ActionManager gives each stored action an id from
 * its new-actions container and can report the ids saved while its counter is on.
 */
namespace Quest.Schema.Common.Interfaces.Actions
{
    using System;
    using System.Collections.Generic;

    using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
    using Quest.Schema.Common.Interfaces.Actions.Records;
    using Quest.Schema.Common.Interfaces.Base;
    using Quest.Shared;
    using Quest.Shared.Collections;
    using Quest.Shared.Dictionary;
    using Quest.Shared.Memorizing;
    
    /// <summary>
    /// Обертка над листом действий с функционалом добавления новых действий. 
    /// Используется каждый раз, когда можно добавлять новые элементы модели.
    /// </summary>
    public class ActionManager : ActionOwner
    {
        /// <summary>
        /// Поставщик данных, к которому бинднут менеджер
        /// </summary>
        private readonly ProviderPlatforms m_platform;

        /// <summary>
        /// Информация о действиях
        /// </summary>
        private readonly IInfoDictionary<short, ActionInfo> m_actionDict;

        /// <summary>
        /// Контейнер новых действий, создатедь только при необходимости
        /// </summary>
        private readonly ActionContainer m_newContainer;

        /// <summary>
        /// Предыдущие действия, если для менеджера определен контейнер предыдущих действий.
        /// </summary>
        private readonly IActionContainer m_oldContainer;

        /// <summary>
        /// Обработчик прессавания действий
        /// </summary>
        private SavingActionPreHandling m_saveHandling;

        /// <summary>
        /// Список позиций последних сохраненных элементов
        /// </summary>
        private List<int> m_actionCounter;

        /// <summary>
        /// Set by SetNextSavedBeginGroup and consumed by the next DirectSaveAction, which marks
        /// that action with the BeginGroup configuration and then clears the flag.
        /// </summary>
        private bool m_nextBeginGroup;

        /// <summary>
        /// Same as m_nextBeginGroup, but for the EndGroup configuration.
        /// </summary>
        private bool m_nextEndGroup;

        /// <summary>
        /// storages is required and oldContainer may be null. Without canCreateActions no
        /// new-actions container is made, so NewActions stays null; storing actions relies on that
        /// container.
        /// </summary>
        public ActionManager(ProviderPlatforms platform, StorageCollection storages, IActionContainer oldContainer,
                             bool canCreateActions)
        {
            if (storages == null)
                throw new ArgumentNullException("storages");
            Storages = storages;
            m_oldContainer = oldContainer;
            m_platform = platform;
            // Action infos come from the platform's ActionService and are fetched once here rather
            // than on each access.
            m_actionDict = GlobalServices.Get<ActionService>(m_platform).Infos;
            // Ensures m_saveHandling is set before any SaveHandling call can run.
            SetSaveHandling(null);
            if (canCreateActions)
            {
                // Numbering of new actions continues from the old container's NextActionIndex when
                // there is one; otherwise it starts at ActionContainerBase.BeginIndex.
                var nextActionIndex = ActionContainerBase.BeginIndex;
                if (m_oldContainer != null)
                    nextActionIndex = m_oldContainer.NextActionIndex;
                m_newContainer = new ActionContainer(nextActionIndex, m_platform);
            }
        }

        #region Overrides of ActionOwner

        /// <summary>
        /// Поставщик данных, к которому бинднут менеджер
        /// </summary>
        public override ProviderPlatforms Platform
        {
            get { return m_platform; }
        }

        #endregion

        #region Overrides of ActionOwner

        /// <summary>
        /// Информация о действиях выбранной модели
        /// </summary>
        public override IInfoDictionary<short, ActionInfo> Infos
        {
            get { return m_actionDict; }
        }

        public override int TypeIndex
        {
            get { return 0; }
        }

        #endregion

        #region Overrides of ActionOwner

        /// <summary>
        /// Reports the manager as a container, so ActionOwner.SaveAction places edits through the
        /// hierarchy at once instead of suspending them.
        /// </summary>
        public override bool IsContainer
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Новые действия, добавленные в данный менеджер. 
        /// </summary>
        public ActionContainer NewActions
        {
            get { return m_newContainer; }
        }

        #region Overrides of ActionOwner

        /// <summary>
        /// As the root, the manager has no parent owner and no parent edit for children created
        /// through it.
        /// </summary>
        internal sealed override ActionOwner ParentOwner
        {
            get { return null; }
        }
        
        protected sealed override IActionEdit ChildrenEditParent
        {
            get { return null; }
        }

        #endregion

        #region Overrides of ActionOwner

        /// <summary>
        /// Root descriptor whose AllowAddAction decides which top-level actions the manager
        /// accepts.
        /// </summary>
        public override IHierarchyDescriptor GetHierarchyDescriptor()
        {
            return StaticHierarchyDescriptors.Manager;
        }

        #endregion

        /// <summary>
        /// Устанавливает обработчик сохранения действий
        /// </summary>
        /// <param name="value">Обработчик</param>
        public void SetSaveHandling(SavingActionPreHandling value)
        {
            // A null argument restores the default handler, which answers Save for every edit.
            m_saveHandling = value ?? (edit => SavingActionStatuses.Save);
        }

        /// <summary>
        /// Включить счетчик сохраненных действий
        /// </summary>
        public void EnableActionCounter()
        {
            // Starts a fresh list each time, so ids collected by an earlier enable are discarded.
            m_actionCounter = new List<int>();
        }

        /// <summary>
        /// Выключить счетчик сохраненных действий
        /// </summary>
        /// <returns>Список позиций сохраненных элементов</returns>
        public IList<int> DisableActionCounter()
        {
            // If counting was never enabled, a shared empty list is returned. Counting stops
            // either way, so a second call also returns the empty list.
            var list = m_actionCounter ?? NullList<int>.Instance;
            m_actionCounter = null;
            return list;
        }
        
        public void SetNextSavedBeginGroup()
        {
            m_nextBeginGroup = true;
        }

        public void SetNextSavedEndGroup()
        {
            m_nextEndGroup = true;
        }

        /// <summary>
        /// Called by ActionOwner.SaveAction once the parent descriptor accepts the edit. Pending
        /// group flags go onto this top-level edit only; sub-actions built inside GenerateAction
        /// never receive them.
        /// </summary>
        protected override void DirectSaveAction(IActionEdit actionEdit)
        {
            if (m_nextBeginGroup)
                actionEdit.SetConfiguration(ActionConfigurations.BeginGroup, true);
            if (m_nextEndGroup)
                actionEdit.SetConfiguration(ActionConfigurations.EndGroup, true);

            // Both flags are cleared after one use, so each SetNext call marks exactly one saved
            // action.
            m_nextBeginGroup = false;
            m_nextEndGroup = false;

            var modelAction = GenerateAction(actionEdit);
            // Only the top-level action enters the new container and the counter; its sub-actions
            // are attached to it instead.
            m_newContainer.Add(modelAction);
            IncrementCounter(modelAction.Id);
        }

        /// <summary>
        /// Copies an existing edit's extended properties into Storages under its action id. Edits
        /// that still report IsNew are rejected.
        /// </summary>
        protected internal override void SaveEditableProperties(IActionEdit actionEdit)
        {
            if (actionEdit == null)
                throw new ArgumentNullException("actionEdit");
            if (actionEdit.IsNew)
                throw new ArgumentException("Can't use this method for new action. Use SaveAction instead", "actionEdit");
            actionEdit.FillStorages(actionEdit.Action.Id, Storages);
        }
        
        /// <summary>
        /// Delegates to the handler installed by SetSaveHandling, whether the default or a custom
        /// one.
        /// </summary>
        internal override SavingActionStatuses SaveHandling(IActionEdit edit)
        {
            return m_saveHandling(edit);
        }

        private void IncrementCounter(int actionId)
        {
            if (m_actionCounter != null)
                m_actionCounter.Add(actionId);
        }

        /// <summary>
        /// Builds the model action, takes an id from the new container, then recurses into
        /// sub-actions. Ids are therefore drawn depth-first: the parent, then its first sub-action
        /// together with that sub-action's own sub-actions, then the next sub-action.
        /// </summary>
        private ModelAction GenerateAction(IActionEdit actionEdit)
        {
            actionEdit.GenerateAction();
            var action = actionEdit.Action;
            var actionId = m_newContainer.GetNextId();
            ActionEditCommonHelper.SetId(action, actionId);
            FillSubActions(actionEdit, action);
            // Runs last, after the id is set, because storages are keyed by action id.
            // SaveEditableProperties throws if the edit still reports IsNew at this point.
            SaveEditableProperties(actionEdit);
            return action;
        }

        private void FillSubActions(IActionEdit actionEdit, ModelAction action)
        {
            // Sub-actions are built only when the action's info supports them and the edit has at
            // least one; otherwise the action's sub-action list is not touched.
            if (action.Info.SupportSubActions && actionEdit.SubActionsCount > 0)
            {
                var list = new List<ModelAction>(actionEdit.SubActionsCount);
                foreach (var subActionEdit in actionEdit.SubActions)
                    list.Add(GenerateAction(subActionEdit));
                ActionEditCommonHelper.SetSubActions(action, list);
            }
        }

        /// <summary>
        /// Yields previous actions before new ones. Either container may be null and is then
        /// skipped; with neither present, the sequence is empty.
        /// </summary>
        public IEnumerable<ModelAction> GetChildren()
        {
            if (m_oldContainer != null)
            {
                foreach (var action in m_oldContainer)
                    yield return action;
            }
            if (m_newContainer != null)
            {
                foreach (var action in m_newContainer)
                    yield return action;
            }
        }
    }

    /// <summary>
    /// Bласс, предоставляющий обработку добавления действий в конструкторе моделей
    /// </summary>
    public abstract class ActionOwner
    {
        private StorageCollection m_storages;
        /// <summary>
        /// Satellite edits this owner could not place yet, grouped by add type. Created lazily by
        /// SaveAction and extended whenever placement fails.
        /// </summary>
        private ActionSaveOptions<IActionEdit> m_saveOptions;

        /// <summary>
        /// Created lazily for each owner. IsInitialized lets callers check for suspended edits
        /// without creating the collection, while Value creates it.
        /// </summary>
        protected readonly ThreadSafeObjectHolder<SuspendedActionCollection> m_suspendedActions;

        protected ActionOwner()
        {
            m_suspendedActions = new ThreadSafeObjectHolder<SuspendedActionCollection>(() => new SuspendedActionCollection());
        }

        public abstract IInfoDictionary<short, ActionInfo> Infos { get; }

        public abstract ProviderPlatforms Platform { get; }

        public abstract int TypeIndex { get; }

        public abstract bool IsContainer { get; }

        /// <summary>
        /// Коллекция расширяемых свойств для действий
        /// </summary>
        public StorageCollection Storages
        {
            get { return m_storages; }
            protected set { m_storages = value; }
        }

        /// <summary>
        /// Looked up from the platform's ActionService on every access.
        /// </summary>
        protected ActionEditFactory EditFactory
        {
            get { return GlobalServices.Get<ActionService>(Platform).EditFactory; }
        }
        
        internal abstract ActionOwner ParentOwner { get; }

        protected SetSelector<ActionInfo, ISet<int, IHierarchyDescriptor>> HierarchySelector
        {
            get { return GlobalServices.Get<ActionService>(Platform).HierarchySelector; }
        }

        protected abstract IActionEdit ChildrenEditParent { get; }

        /// <summary>
        /// Возвращает дескриптор иерархии владельца
        /// </summary>
        /// <returns>Дескриптор иерархии</returns>
        public abstract IHierarchyDescriptor GetHierarchyDescriptor();

        /// <summary>
        /// Создает редактируемое действие по его информации
        /// </summary>
        /// <param name="info">Информация создаваемого действия</param>
        /// <returns>Редактируемое действие</returns>
        public IActionEdit CreateAction(ActionInfo info)
        {
            return CreateActionEdit(info, null);
        }

        /// <summary>
        /// Builds an edit through the platform factory, passing this owner and ChildrenEditParent,
        /// and binds it to this owner's Storages. CreateAction passes null for action. The cast
        /// requires every generated edit to implement IStoragesModelActionEdit.
        /// </summary>
        public IActionEdit CreateActionEdit(ActionInfo info, ModelAction action)
        {
            var actionEdit = EditFactory.Generate(info, action, ChildrenEditParent, this);
            ((IStoragesModelActionEdit) actionEdit).Initialize(Storages);
            return actionEdit;
        }

        /// <summary>
        /// Сохраняет действие - добавляет новое действие или сохраняет изменненое.
        /// </summary>
        /// <param name="actionEdit">Редактируемое действие</param>
        public void SaveAction(IActionEdit actionEdit)
        {
            // The cast requires the edit to be an ActionOwner; its suspended collection holds
            // child edits that were saved on it before it was saved itself.
            var owner = (ActionOwner) actionEdit;

            // Routes any later additions to the edit's suspended collection into its save-handling
            // list, so edits added while the handler runs are kept apart and enumerated first.
            if (owner.m_suspendedActions.IsInitialized)
                owner.m_suspendedActions.Value.ChangeActiveSubActions(SuspendedSubActions.SaveHandlingActions);
            // The status comes from this owner's SaveHandling, not from the edit's.
            switch (SaveHandling(actionEdit))
            {
                case SavingActionStatuses.Save:
                    // A container places the edit now, and any failure throws. A non-container
                    // only queues the edit in its own suspended collection, creating it if needed,
                    // to be placed when this owner is saved in turn.
                    if (IsContainer)
                    {
                        if (!SaveAction(actionEdit, this, GetHierarchyDescriptor()))
                            SaveOutOfContainerMessage();
                    }
                    else
                    {
                        m_suspendedActions.Value.Add(actionEdit);
                    }
                    break;
                // The edit itself is not stored; only its suspended edits are carried on. If it
                // has none, there is nothing to do.
                case SavingActionStatuses.SavePreviousAndPostActionsOnly:
                    if (!owner.m_suspendedActions.IsInitialized)
                        break;
                    // Lets the edit hand its editable properties to its first suspended edit, with
                    // save-handling entries preferred; the base implementation does nothing.
                    owner.MoveEditableProperties(owner.m_suspendedActions.Value.FirstSuspended);
                    if (IsContainer)
                    {
                        foreach (var subActionEdit in owner.m_suspendedActions.Value)
                        {
                            if (!SaveAction(subActionEdit, this, GetHierarchyDescriptor()))
                                SaveOutOfContainerMessage();
                        }
                    }
                    else
                    {
                        // A non-container takes over the edit's statement-level actions, flattened
                        // through nested owners, as its own suspended edits.
                        m_suspendedActions.Value.AddRange(owner.m_suspendedActions.Value.GetRecurciveStatementActions());
                    }
                    break;
                case SavingActionStatuses.NoSave:
                    break;
                default:
                    throw new ApplicationException("Wrong logical branch.");
            }
        }

        /// <summary>
        /// Creates the collection through Value if needed and selects which list later Add and
        /// AddRange calls fill.
        /// </summary>
        public void ChangeSuspendedSubActions(SuspendedSubActions type)
        {
            m_suspendedActions.Value.ChangeActiveSubActions(type);
        }

        /// <summary>
        /// Yields nothing, without creating the collection, when none exists; otherwise yields
        /// save-handling edits first, then the rest.
        /// </summary>
        public IEnumerable<IActionEdit> GetSuspendedActions()
        {
            if (!m_suspendedActions.IsInitialized)
                yield break;
            foreach (var suspendedActionEdit in m_suspendedActions.Value)
                yield return suspendedActionEdit;
        }
        
        internal abstract SavingActionStatuses SaveHandling(IActionEdit edit);

        protected abstract void DirectSaveAction(IActionEdit actionEdit);

        protected internal abstract void SaveEditableProperties(IActionEdit actionEdit);

        /// <summary>
        /// Hook called with the first suspended edit when an edit is skipped but its satellites are
        /// still saved.
        /// </summary>
        protected virtual void MoveEditableProperties(IActionEdit firstSatelliteActionEdit)
        {
        }

        /// <summary>
        /// Возвращает рекурсивно все действия, образующие структуру
        /// </summary>
        /// <returns>Отложенные действия</returns>
        internal IEnumerable<IActionEdit> GetRecurciveStatementActions()
        {
            // Returns a shared empty sequence instead of creating the collection.
            if (!m_suspendedActions.IsInitialized)
                return NullEnumerable<IActionEdit>.Instance;
            return m_suspendedActions.Value.GetRecurciveStatementActions();
        }

        /// <summary>
        /// Добавление нового действия.
        /// </summary>
        /// <param name="parentOwner">Владелец родительного действия (реальный целевой класс</param>
        /// <param name="parentDescriptor">Дескриптор родительнского действия</param>
        /// <param name="actionEdit">Редактируемое действие</param>
        /// <returns>Успешно ли выполнено добавление действия</returns>
        private static bool SaveAction(IActionEdit actionEdit, ActionOwner parentOwner, IHierarchyDescriptor parentDescriptor)
        {
            // Places actionEdit under parentOwner when parentDescriptor allows it. Returns true
            // when the edit is placed or has no hierarchy descriptor, and false when the parent
            // rejects it. Only new edits are handled; others reach the NotSupportedException
            // below.
            if (actionEdit == null)
                throw new ArgumentException("Try add null action edit", "actionEdit");
            if (actionEdit.IsNew)
            {
                var hierarchyDescriptor = actionEdit.GetHierarchyDescriptor();
                var owner = (ActionOwner) actionEdit;
                // если контейнер не создан, создаем его
                if (owner.m_saveOptions == null)
                    owner.m_saveOptions = new ActionSaveOptions<IActionEdit>();
                // Добавление таких действий, как пре и пост
                ActionSaveOptions<IActionEdit> concatOptions = null;
                // First tries to place the edit's own suspended children beneath the edit itself.
                // Each child that is rejected is kept in concatOptions under its own
                // StatementParentAddType, or under its descriptor's type when that value is zero.
                // The suspended collection is cleared afterwards in every case.
                if (owner.m_suspendedActions.IsInitialized)
                {
                    concatOptions = new ActionSaveOptions<IActionEdit>();
                    foreach (var subActionEdit in owner.m_suspendedActions.Value)
                    {
                        if (hierarchyDescriptor != null && !SaveAction(subActionEdit, owner, hierarchyDescriptor))
                        {
                            concatOptions.AddAction(subActionEdit,
                                                    subActionEdit.StatementParentAddType != 0
                                                        ? subActionEdit.StatementParentAddType
                                                        : subActionEdit.GetHierarchyDescriptor().
                                                                            StatementParentAddType);
                        }
                    }
                    owner.m_suspendedActions.Clear();
                }
                // добавляем сейчас
                if (hierarchyDescriptor != null && parentDescriptor.AllowAddAction(actionEdit.Info, hierarchyDescriptor))
                {
                    // Order in the parent is: rejected children, then earlier leftovers, for
                    // Previous; then the edit; then the same two groups for Post. Example:
                    // rejected children A (Previous) and B (Post) end up stored as A, the edit, B.
                    SaveSatelliteActions(concatOptions, parentOwner, parentDescriptor, StatementParentAddTypes.Previous);
                    SaveSatelliteActions(owner.m_saveOptions, parentOwner, parentDescriptor, StatementParentAddTypes.Previous);
                    parentOwner.DirectSaveAction(actionEdit);
                    SaveSatelliteActions(concatOptions, parentOwner, parentDescriptor, StatementParentAddTypes.Post);
                    SaveSatelliteActions(owner.m_saveOptions, parentOwner, parentDescriptor, StatementParentAddTypes.Post);
                    return true;
                }
                else
                {
                    // On rejection, the rejected children are put ahead of the edit's earlier
                    // leftovers, so a later attempt emits them first; a null concatOptions adds
                    // nothing.
                    owner.m_saveOptions.AddToBegin(concatOptions);
                    return hierarchyDescriptor == null;
                }
            }
            throw new NotSupportedException("Save changed action doesn't implemented yet!");
        }

        private static void SaveSatelliteActions(ActionSaveOptions<IActionEdit> saveOptions, ActionOwner parent,
                                                 IHierarchyDescriptor parentDescriptor,
                                                 StatementParentAddTypes addType)
        {
            // A null set, such as concatOptions when the owner had no suspended edits, saves
            // nothing.
            if (saveOptions == null) return;
            foreach (var subActionEdit in saveOptions.GetSatelliteActions(addType))
            {
                // A satellite the parent rejects causes a throw if the parent is a container.
                // Otherwise it is kept in the parent's leftovers under the same add type and
                // carried along when the parent itself is saved.
                if (!SaveAction(subActionEdit, parent, parentDescriptor))
                {
                    if (parent.IsContainer)
                        SaveOutOfContainerMessage();
                    parent.m_saveOptions.AddAction(subActionEdit, addType);
                }
            }
        }

        /// <summary>
        /// Выброс сообщения и исключения при попытке сохранить действие вне области сохранения
        /// </summary>
        private static void SaveOutOfContainerMessage()
        {
            // Always throws, so the failure branches of callers never continue.
            throw new ApplicationException("Try add out of hierarchy action");
        }
    }

    /// <summary>
    /// Класс, описывающий несмежные действия для определенного действия.
    /// </summary>
    /// <typeparam name="TModelActionEdit">Тип действия</typeparam>
    internal sealed class ActionSaveOptions<TModelActionEdit>
    {
        /// <summary>
        /// Список добавляемых действий для типа добавления.
        /// </summary>
        private readonly ObjectCache<StatementParentAddTypes, List<TModelActionEdit>> m_actions;

        public ActionSaveOptions()
        {
            // The cache creates an empty list the first time GetValue asks for an add type;
            // TryGetValue does not create one.
            m_actions = new ObjectCache<StatementParentAddTypes, List<TModelActionEdit>>(
                type => new List<TModelActionEdit>());
        }

        /// <summary>
        /// Добавляет действие в список действий, которые нужно сохранить перед единственным главным.
        /// </summary>
        /// <param name="action">Добавляемое действие</param>
        /// <param name="type">Тип добавление</param>
        public void AddAction(TModelActionEdit action, StatementParentAddTypes type)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            m_actions.GetValue(type).Add(action);
        }

        /// <summary>
        /// Возвращает перечень действий по указанному типу
        /// </summary>
        /// <param name="type">Тип действий</param>
        /// <returns>Перечень действий</returns>
        public IList<TModelActionEdit> GetSatelliteActions(StatementParentAddTypes type)
        {
            // An add type that was never added yields a shared empty list, and no entry is
            // created.
            return m_actions.TryGetValue(type) ?? NullList<TModelActionEdit>.Instance;
        }

        /// <summary>
        /// Возвращает первое доступное предыдущее действие
        /// </summary>
        /// <returns>Первое действие или null</returns>
        public TModelActionEdit GetFirstSatelliteAction()
        {
            List<TModelActionEdit> list;
            // Previous entries take precedence over Post; if neither is present, the default value
            // is returned.
            if (m_actions.TryGetValue(StatementParentAddTypes.Previous, out list) ||
                m_actions.TryGetValue(StatementParentAddTypes.Post, out list))
                return list[0];
            return default(TModelActionEdit);
        }

        /// <summary>
        /// Добавить действия в начало списка
        /// </summary>
        /// <param name="options">Действия для добавления</param>
        public void AddToBegin(ActionSaveOptions<TModelActionEdit> options)
        {
            // Prepends each list from options to the list of the same add type here, keeping this
            // object's list instances. Example: here Previous is [C] and options Previous is [A,
            // B], giving [A, B, C].
            if (options == null) return;
            foreach(var key in options.m_actions.RawDictionary.Keys)
            {
                var value = m_actions.GetValue(key);
                var addValue = options.m_actions.GetValue(key);
                // If nothing is stored here yet, the other list is simply copied in. Otherwise a
                // combined list is built and copied back, so the cached list object stays the
                // same.
                if (value.Count == 0)
                {
                    value.AddRange(addValue);
                }
                else
                {
                    var list = new List<TModelActionEdit>(value.Count + addValue.Count);
                    list.AddRange(addValue);
                    list.AddRange(value);
                    value.Clear();
                    value.AddRange(list);
                }
            }
        }
    }
}

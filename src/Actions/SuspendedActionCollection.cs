/*
 * Holds the edits suspended under an owner in two lists: ordinary edits and edits added while a
 * save handler runs. ChangeActiveSubActions chooses which list Add and AddRange fill, starting
 * with the ordinary list. Enumeration and FirstSuspended both put save-handling edits ahead of
 * ordinary ones. GetRecurciveStatementActions flattens nested owners down to their statement-level
 * edits.
 */
namespace Quest.Schema.Common.Interfaces.Actions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Quest.Schema.Common.Interfaces.Actions.Hierarchy;

    /// <summary>
    /// Коллекция отложенных действий редактирования
    /// </summary>
    public sealed class SuspendedActionCollection : IEnumerable<IActionEdit>
    {
        /// <summary>
        /// Обработанные действия
        /// </summary>
        private readonly List<IActionEdit> m_actions;

        /// <summary>
        /// Необработанные действия
        /// </summary>
        private readonly List<IActionEdit> m_saveHandlingActions;

        /// <summary>
        /// Действующий список
        /// </summary>
        private List<IActionEdit> m_active;

        public SuspendedActionCollection()
        {
            m_actions = new List<IActionEdit>();
            m_saveHandlingActions = new List<IActionEdit>();
            // New edits go to the ordinary list until ChangeActiveSubActions switches it.
            m_active = m_actions;
        }

        /// <summary>
        /// Первое действие, которое заморожено
        /// </summary>
        public IActionEdit FirstSuspended
        {
            get
            {
                // Save-handling edits take precedence; the result is null when both lists are
                // empty.
                if (m_saveHandlingActions.Count != 0)
                    return m_saveHandlingActions[0];
                if (m_actions.Count != 0)
                    return m_actions[0];
                return null;
            }
        }

        public void ChangeActiveSubActions(SuspendedSubActions type)
        {
            switch (type)
            {
                case SuspendedSubActions.Actions:
                    m_active = m_actions;
                    break;
                case SuspendedSubActions.SaveHandlingActions:
                    m_active = m_saveHandlingActions;
                    break;
                default:
                    throw new ApplicationException("Wrong logical branch.");
            }
        }

        public void Add(IActionEdit item)
        {
            m_active.Add(item);
        }

        public void AddRange(IEnumerable<IActionEdit> collection)
        {
            m_active.AddRange(collection);
        }

        /// <summary>
        /// Возвращает рекурсивно все действия, образующие структуру
        /// </summary>
        /// <returns>Отложенные действия</returns>
        public IEnumerable<IActionEdit> GetRecurciveStatementActions()
        {
            // Save-handling edits are returned as they are, without checking their hierarchy type.
            foreach (var subActionEdit in m_saveHandlingActions)
                yield return subActionEdit;
            foreach (var subActionEdit in m_actions)
            {
                // From the ordinary list, statement edits are returned directly. Any other edit
                // that is an ActionOwner is replaced by its own statement actions, found
                // recursively; an edit that is not an owner is left out.
                if (subActionEdit.GetHierarchyDescriptor().HierarchyType ==
                    ActionHierarchyTypes.Statement)
                {
                    yield return subActionEdit;
                }
                else
                {
                    var owner = subActionEdit as ActionOwner;
                    if (owner != null)
                    {
                        foreach (var subSubActionEdit in owner.GetRecurciveStatementActions())
                            yield return subSubActionEdit;
                    }
                }
            }
        }

        #region Implementation of IEnumerable<out IActionEdit>

        /// <summary>
        /// Возвращает перечислитель, который осуществляет перебор элементов коллекции.
        /// </summary>
        /// <returns>
        /// Объект <see cref="T:System.Collections.Generic.IEnumerator`1"/>, который можно использовать для перебора коллекции.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<IActionEdit> GetEnumerator()
        {
            // Uses the same order as FirstSuspended: the save-handling list, then the ordinary
            // list.
            foreach (var subActionEdit in m_saveHandlingActions)
                yield return subActionEdit;
            foreach (var subActionEdit in m_actions)
                yield return subActionEdit;
        }

        #endregion

        #region Implementation of IEnumerable

        /// <summary>
        /// Возвращает перечислитель, который осуществляет перебор элементов коллекции.
        /// </summary>
        /// <returns>
        /// Объект <see cref="T:System.Collections.IEnumerator"/>, который можно использовать для перебора коллекции.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}

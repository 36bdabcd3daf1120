/*
 * Base for action containers: subclasses supply enumeration of top-level (primary) actions and
 * direct lookup by id, and this class adds a recursive search through sub-actions. TryGetAction
 * tries the direct lookup first and falls back to searching the whole tree.
 * TryGetPrimaryActionForAction returns the top-level action whose subtree holds a nested id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;
using System.IO;
namespace Quest.Schema.Common.Interfaces.Actions
{
	[Serializable]
	public abstract class ActionContainerBase : Container, IActionContainer
	{
		/// <summary>
		/// Default first id; ActionContainer starts m_nextIndex here.
		/// </summary>
		public const int BeginIndex = 1;

		#region Implementation of IEnumerable

		public abstract IEnumerator<ModelAction> GetEnumerator();

		#endregion Implementation of IEnumerable

		public abstract int Count { get; }

		public abstract int NextActionIndex { get; }

		#region Implementation of IActionContainer

		public abstract bool TryGetPrimaryAction(int actionId, out ModelAction action);

		/// <summary>
		/// Depth-first pre-order: each action is tested before its sub-actions, so the first match
		/// in that order wins, and null means no match.
		/// </summary>
		public static ModelAction FindAction(int actionId, IEnumerable<ModelAction> actions)
		{
			foreach (ModelAction action in actions)
			{
				if (action.Id == actionId)
				{
					return action;
				}

				ModelAction found = FindAction(actionId, action.SubActions);
				if (found != null)
				{
					return found;
				}
			}

			return null;
		}

		#endregion Implementation of IActionContainer

		#region Implementation of IEnumerable (again)

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion Implementation of IEnumerable

		public bool TryGetAction(int actionId, out ModelAction action)
		{
			if (this.TryGetPrimaryAction(actionId, out action))
			{
				return true;
			}

			// Enumerates this container, so the primary actions are read again along with all
			// their descendants.
			action = FindAction(actionId, this);

			return (action != null);
		}

		public bool TryGetPrimaryActionForAction(int actionId, out ModelAction action)
		{
			if (this.TryGetPrimaryAction(actionId, out action))
			{
				return true;
			}

			// Walks the primary actions in enumeration order and returns the first whose
			// sub-action tree contains the id.
			foreach (ModelAction primaryAction in this)
			{
				if (FindAction(actionId, primaryAction.SubActions) != null)
				{
					action = primaryAction;
					return true;
				}
			}

			action = null;
			return false;
		}

        #region Implementation of Serializable

        public abstract void Deserialize(BinaryReader reader);

        public abstract void Serialize(BinaryWriter writer);

        #endregion
    }
}

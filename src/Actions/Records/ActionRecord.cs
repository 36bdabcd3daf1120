/*
 * Immutable display row of one action. The constructor sets every field once, and the properties
 * only read them. Program reads Id, ParentId, ActionType, ObjType and Name to print one line for
 * each action.
 */
using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions.Records
{
	/// <summary>
	/// Display row of one action.
	/// </summary>
	[Serializable]
	public sealed class ActionRecord
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_parentId;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_actionType;
		/// <summary>
		/// Nullable. Program reads its Value only when Name is not null.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int? m_objType;
		/// <summary>
		/// Null when the action has no object name. Program prints an empty object column for such
		/// rows.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string m_name;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ActionConfigurations m_configuration;

		/// <summary>
		/// A top-level action has parent id -1.
		/// </summary>
		public ActionRecord(int id, int parentId, int actionType, int? objType, string name, ActionConfigurations configuration)
		{
			m_id = id;
			// Top-level rows carry -1 here, so children are found by matching this against a
			// parent's Id.
			m_parentId = parentId;
			m_actionType = actionType;
			m_objType = objType;
			m_name = name;
			m_configuration = configuration;
		}

		public int Id
		{
			[DebuggerStepThrough]
			get { return m_id; }
		}

		public int ParentId
		{
			[DebuggerStepThrough]
			get { return m_parentId; }
		}

		/// <summary>
		/// Record type of the action (see CommonActionRecordTypes).
		/// </summary>
		public int ActionType
		{
			[DebuggerStepThrough]
			get { return m_actionType; }
		}

		public int? ObjType
		{
			[DebuggerStepThrough]
			get { return m_objType; }
		}

		public string Name
		{
			[DebuggerStepThrough]
			get { return m_name; }
		}

		public ActionConfigurations Configuration
		{
			[DebuggerStepThrough]
			get { return m_configuration; }
		}
	}
}

using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
	/// <summary>
	/// Editable property of an action kept in a storage. The value is loaded on first access;
	/// a changed value is written back by the storage. A read-only object, such as the shared
	/// default of a storage info, cannot be changed.
	/// </summary>
	public abstract class EditableObject<T>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool m_isReadOnly;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_isLoaded;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_isChanged;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private T m_value;

		protected EditableObject(bool isReadOnly)
		{
			m_isReadOnly = isReadOnly;
		}

		/// <summary>
		/// True once the value was set or changed.
		/// </summary>
		public bool IsChanged
		{
			[DebuggerStepThrough]
			get { return m_isChanged; }
		}

		public T Value
		{
			get
			{
				if (!m_isLoaded)
				{
					m_value = LoadValue();
					m_isLoaded = true;
				}
				return m_value;
			}
			set
			{
				SetChanged();
				m_value = value;
				m_isLoaded = true;
			}
		}

		/// <summary>
		/// Gives the value the object starts with.
		/// </summary>
		protected abstract T LoadValue();

		/// <summary>
		/// Marks the object as changed; called before the value is changed in place. Throws for a
		/// read-only object.
		/// </summary>
		protected void SetChanged()
		{
			if (m_isReadOnly)
				throw new ApplicationException("Read-only object can't be changed");

			m_isChanged = true;
		}
	}
}

using System;
using System.Diagnostics;

namespace Quest.Shared.Changing
{
	/// <summary>
	/// Arguments of an event telling that a value changed.
	/// </summary>
	public class ValueChangedEventArgs<T> : EventArgs
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly T m_newValue;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly T m_oldValue;

		public ValueChangedEventArgs(T newValue, T oldValue)
		{
			m_newValue = newValue;
			m_oldValue = oldValue;
		}

		public T NewValue
		{
			[DebuggerStepThrough]
			get { return m_newValue; }
		}

		public T OldValue
		{
			[DebuggerStepThrough]
			get { return m_oldValue; }
		}
	}
}

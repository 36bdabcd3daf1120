using System;
using System.Diagnostics;

namespace Quest.Shared.Memorizing
{
	/// <summary>
	/// Holds an object created by the creation method on first access to <see cref="Value"/>;
	/// creation runs once even when several threads ask at the same time.
	/// </summary>
	public sealed class ThreadSafeObjectHolder<T>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly Func<T> m_createMethod;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly object m_sync = new object();
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		T m_value;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		volatile bool m_isInitialized;

		public ThreadSafeObjectHolder(Func<T> createMethod)
		{
			m_createMethod = createMethod;
		}

		/// <summary>
		/// The held object, created on first access.
		/// </summary>
		public T Value
		{
			get
			{
				if (!m_isInitialized)
				{
					lock (m_sync)
					{
						if (!m_isInitialized)
						{
							m_value = m_createMethod();
							m_isInitialized = true;
						}
					}
				}
				return m_value;
			}
		}

		/// <summary>
		/// Whether the object has been created or set.
		/// </summary>
		public bool IsInitialized
		{
			[DebuggerStepThrough]
			get { return m_isInitialized; }
		}

		/// <summary>
		/// Sets the held object without calling the creation method.
		/// </summary>
		public void SetDirectly(T value)
		{
			lock (m_sync)
			{
				m_value = value;
				m_isInitialized = true;
			}
		}

		/// <summary>
		/// Drops the held object; the next access creates it again.
		/// </summary>
		public void Clear()
		{
			lock (m_sync)
			{
				m_isInitialized = false;
				m_value = default(T);
			}
		}
	}
}

using System;
using System.Diagnostics;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Options
{
	/// <summary>
	/// Dictionary of options by index. Several options may share a name; only the index is unique.
	/// </summary>
	/// <remarks>
	/// Aliases join options declared in different groups. Their set-up is held back while
	/// <see cref="SuspendAliases"/> is above zero, so it runs once every option it names has been
	/// registered.
	/// </remarks>
	public class OptionInfoDictionary : InfoDictionaryBase<int, OptionInfo>
	{
		/// <summary>
		/// Joins options of the dictionary as aliases of each other.
		/// </summary>
		public sealed class AliasDictionary
		{
			internal AliasDictionary()
			{
			}

			/// <summary>
			/// Makes <paramref name="first"/> and <paramref name="second"/> aliases of each other.
			/// </summary>
			public void AddAlias<T>(OptionInfo<T> first, OptionInfo<T> second)
			{
				first.AddAlias(second);
				second.AddAlias(first);
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int m_suspendAliases;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action<AliasDictionary> m_pendingAliases;

		public OptionInfoDictionary(string name)
			: base(name)
		{
		}

		/// <summary>
		/// While above zero, <see cref="InitializeAliases"/> is held back. Lowering it back to zero
		/// runs the held-back alias set-up.
		/// </summary>
		public int SuspendAliases
		{
			[DebuggerStepThrough]
			get { return m_suspendAliases; }
			set
			{
				m_suspendAliases = value;
				if (m_suspendAliases == 0 && m_pendingAliases != null)
				{
					Action<AliasDictionary> pending = m_pendingAliases;
					m_pendingAliases = null;
					pending(new AliasDictionary());
				}
			}
		}

		/// <summary>
		/// Runs <paramref name="initializer"/> now when <see cref="SuspendAliases"/> is zero,
		/// otherwise once it is back to zero.
		/// </summary>
		public void InitializeAliases(Action<AliasDictionary> initializer)
		{
			if (m_suspendAliases == 0)
			{
				initializer(new AliasDictionary());
			}
			else
			{
				m_pendingAliases += initializer;
			}
		}
	}
}

using System;
using System.Diagnostics;
using Quest.Shared;
using Quest.Shared.Dictionary;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Interfaces.Options
{
	/// <summary>
	/// Options and option groups of one platform, and the options stored for each group. The
	/// formatters of <see cref="OptionInfo"/> and <see cref="OptionGroupInfo"/> resolve indexes
	/// through the service of the platform written with them.
	/// </summary>
	/// <remarks>
	/// A platform module registers the service of its platform; the one of
	/// <see cref="ProviderPlatforms.All"/> is registered by <see cref="OptionGroups"/>.
	/// </remarks>
	public class OptionsService : GlobalService
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ProviderPlatforms m_platform;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Func<InfoDictionaryBase<int, OptionInfo>> m_getOptions;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly InfoDictionaryBase<short, OptionGroupInfo> m_optionGroups;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ObjectCache<OptionGroupInfo, OptionsStorage> m_storedOptions;

		/// <summary>
		/// <paramref name="getOptions"/> is asked on each access to <see cref="Options"/>.
		/// </summary>
		public OptionsService(ProviderPlatforms platform, Func<InfoDictionaryBase<int, OptionInfo>> getOptions, InfoDictionaryBase<short, OptionGroupInfo> optionGroups)
		{
			m_platform = platform;
			m_getOptions = getOptions;
			m_optionGroups = optionGroups;
			m_storedOptions = new ObjectCache<OptionGroupInfo, OptionsStorage>(group => new OptionsStorage(m_platform, group));
		}

		/// <summary>
		/// Options of the platform by index.
		/// </summary>
		public InfoDictionaryBase<int, OptionInfo> Options
		{
			get { return m_getOptions(); }
		}

		/// <summary>
		/// Option groups of the platform by index.
		/// </summary>
		public InfoDictionaryBase<short, OptionGroupInfo> OptionGroups
		{
			[DebuggerStepThrough]
			get { return m_optionGroups; }
		}

		/// <summary>
		/// Options stored for <paramref name="group"/>: the same storage on every call, created
		/// empty (every option at its default) on the first one. Values set on it are what later
		/// calls return.
		/// </summary>
		public OptionsStorage GetOptions(OptionGroupInfo group)
		{
			return m_storedOptions.GetValue(group);
		}
	}
}

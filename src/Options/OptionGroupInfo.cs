/*
 * Describes a named option group for one provider platform. Its formatter resolves each group
 * through the options service's group dictionary for the matching platform.
 */
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Options
{
	/// <summary>
	/// Subset of <see cref="OptionInfo"/>.
	/// </summary>
	[SerializableFormatter(typeof(Formatter))]
	public sealed class OptionGroupInfo : PlatformInfoBase<short, OptionGroupInfo>
	{
		private sealed class Formatter : PlatformInfoFormatter<short, OptionGroupInfo>
		{
			public Formatter()
				: base((ProviderPlatforms platform) => GlobalServices.Get<OptionsService>(platform).OptionGroups)
			{
				// The service of ProviderPlatforms.All is registered by OptionGroups.
				OptionGroups.Initialize();
			}
		}

		/// <summary>
		/// The single name becomes a one-element name array for the base, with the given dictionary
		/// and platform.
		/// </summary>
		public OptionGroupInfo(short index, InfoDictionaryBase<short, OptionGroupInfo> dictionary, string name, ProviderPlatforms platform)
			: base(index, dictionary, platform, new string[1]
			{
				name
			})
		{
		}
	}
}

/*
 * Maps a byte key to the Name stored for it in OnionMechanism.OnionInfos.Dictionary, with no
 * resource lookup.
 */
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.Localizers.Onions
{
    public sealed class OnionRawNameLocalizer : CachedLocalizer<byte, string>
    {
        protected override string GetLocalizedItem(byte value)
        {
            return OnionMechanism.OnionInfos.Dictionary[value].Name;
        }
    }
}

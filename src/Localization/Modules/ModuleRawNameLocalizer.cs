/*
 * Returns the Name of the ModuleInfos.Dictionary entry keyed by the given byte, through the
 * CachedLocalizer GetLocalizedItem override.
 */
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.Modules
{
	public sealed class ModuleRawNameLocalizer : CachedLocalizer<byte, string>
	{
		protected override string GetLocalizedItem(byte value)
		{
			return ModuleInfos.Dictionary[value].Name;
		}
	}
}

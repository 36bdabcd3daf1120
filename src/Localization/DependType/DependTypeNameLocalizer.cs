/*
 * Maps a raw uint dependency type code to its display name from the DependTypes.Names resources,
 * through the CachedLocalizer GetLocalizedItem override. It covers ten Above and Under variants
 * plus 0.
 */
using System;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.DependType
{
	public class DependTypeNameLocalizer : CachedLocalizer<uint, string>
	{
		protected override string GetLocalizedItem(uint value)
		{
			// Codes are matched as exact values, not tested bit by bit. So 65539 returns the
			// AboveStrong name, while a code such as 65540 that is not listed throws.
			switch (value)
			{
				case 65536:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.Above;
					
				case 65539:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.AboveStrong;
					
				case 65541:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.AboveSoft;

				case 67587:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.AboveStrongBroken;

				case 67589:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.AboveSoftBroken;
					
				case 131072:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.Under;
					
				case 131075:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.UnderStrong;
					
				case 131077:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.UnderSoft;

				case 133123:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.UnderStrongBroken;

				case 133125:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DependTypes.Names.UnderSoftBroken;
					
				// 0 is accepted and yields an empty string instead of a resource name, so passing
				// it does not reach the exception.
				case 0:
					return string.Empty;

				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}

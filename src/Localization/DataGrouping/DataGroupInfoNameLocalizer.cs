/*
 * Names a DataGroupInfo by its Index, mapping the three negative indexes to the Type,
 * CompareStatus and SyncStatus grouping captions.
 */
using System;
using Quest.Schema.Common.Interfaces.DataGrouping;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.DataGrouping
{
	public class DataGroupInfoNameLocalizer : Localizer<DataGroupInfo, string>
	{
		public override string Localize(DataGroupInfo value)
		{
			// value must not be null, because Index is read without a check. Any index other than
			// -1, -2 or -3, including 0 or a positive one, throws.
			switch (value.Index)
			{
				case -1:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DataGrouping.Names.Type;

				case -2:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DataGrouping.Names.CompareStatus;

				case -3:
					return Quest.Schema.Common.Interfaces.Localization.Resources.DataGrouping.Names.SyncStatus;

				default:
					throw new ApplicationException("Wrong logical branch.");
			}
		}
	}
}

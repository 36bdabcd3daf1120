/*
 * Writes an info as platform then index and reads it back by asking the supplied function for that
 * platform's dictionary and indexing it. Only those two keys are stored, never the info's own
 * fields.
 */
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using System;
using System.IO;
using System.Linq;

namespace Quest.Schema.Common.Interfaces.Base
{
	public class PlatformInfoFormatter<TIndex, TInfo> : Formatter<TInfo>
		where TIndex : IEquatable<TIndex>, IComparable<TIndex>
		where TInfo : PlatformInfoBase<TIndex, TInfo>
	{
		static readonly Formatter<TIndex> ms_indexFormatter = Formatters.GetFormatter<TIndex>();
		static readonly Formatter<Quest.Shared.ProviderPlatforms> ms_platformFormatter = Formatters.GetFormatter<Quest.Shared.ProviderPlatforms>();
		readonly Func<Quest.Shared.ProviderPlatforms, InfoDictionaryBase<TIndex, TInfo>> m_getDictionaryMethod;

		/// <summary>
		/// A null function is rejected here, so DeserializeFrom can call it without a check.
		/// </summary>
		public PlatformInfoFormatter(Func<Quest.Shared.ProviderPlatforms, InfoDictionaryBase<TIndex, TInfo>> getDictionaryMethod)
		{
			if (getDictionaryMethod == null)
			{
				throw new ArgumentNullException("getDictionaryMethod");
			}
			m_getDictionaryMethod = getDictionaryMethod;
		}

		public override void SerializeTo(TInfo value, BinaryWriter writer)
		{
			ms_platformFormatter.SerializeTo(value.Platform, writer);
			ms_indexFormatter.SerializeTo(value.Index, writer);
		}

		public override TInfo DeserializeFrom(BinaryReader reader)
		{
			var platform = ms_platformFormatter.DeserializeFrom(reader);
			// Platform must be read before index to match the write order in SerializeTo.
			return m_getDictionaryMethod(platform)[ms_indexFormatter.DeserializeFrom(reader)];
		}
	}
}

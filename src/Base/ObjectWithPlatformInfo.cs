/*
 * Base for objects tied to an info. It stores the platform and index, which serialize, and the
 * info reference, which does not; after loading, the info is looked up again through a static
 * context. There are two paths. With .NET [Serializable], OnDeserialized restores m_info. With
 * FormatterBase, platform, then index, then subclass data are written and read back in the same
 * order.
 */
using Quest.Shared;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;

namespace Quest.Schema.Common.Interfaces.Base
{
    [Serializable]
    public abstract class ObjectWithPlatformInfo<TIndex, TInfo, TContext>
        where TIndex : IEquatable<TIndex>, IComparable<TIndex>
        where TInfo : NamedIndex<TIndex>, IPlatformInfo
        where TContext : ObjectWithInfoContext<TIndex, TInfo>, new()
    {
        /// <summary>
        /// One instance per closed generic type, created through the new() constraint.
        /// </summary>
        protected static readonly TContext SerializationContext = new TContext();

        /// <summary>
        /// Not serialized; rebuilt from m_platform and m_infoIndex.
        /// </summary>
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        TInfo m_info;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly ProviderPlatforms m_platform;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly TIndex m_infoIndex;

        protected ObjectWithPlatformInfo(TInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Platform and index are taken from info so it can be found again after a round trip.
            m_infoIndex = info.Index;
            m_platform = info.Platform;
            m_info = info;
        }

        public TInfo Info
        {
            [DebuggerStepThrough]
            get { return m_info; }
        }

        public override string ToString()
        {
            return Info.ToString();
        }

        #region serialization

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Runs after the fields are restored, so m_platform and m_infoIndex already hold the
            // saved values.
            m_info = SerializationContext.GetDictionary(m_platform)[m_infoIndex];
        }

		protected abstract class FormatterBase<T> : ClassFormatter<T> 
			where T : ObjectWithPlatformInfo<TIndex, TInfo, TContext>
        {
            Formatter<TIndex> m_indexFormatter = Formatters.GetFormatter<TIndex>();
            Formatter<ProviderPlatforms> m_platformFormatter = Formatters.GetFormatter<ProviderPlatforms>();

            protected abstract void Serialize2(T value, BinaryWriter writer);
            protected abstract T Deserialize2(TInfo info, BinaryReader reader);

            /// <summary>
            /// Platform, then index, then subclass fields; DeserializeNotNullFrom reads in the same
            /// order, so a change to one must be mirrored in the other.
            /// </summary>
            protected sealed override void SerializeNotNullTo(T value, BinaryWriter writer)
            {
                m_platformFormatter.SerializeTo(value.m_platform, writer);
                m_indexFormatter.SerializeTo(value.m_infoIndex, writer);
                Serialize2(value, writer);
            }

            protected sealed override T DeserializeNotNullFrom(BinaryReader reader)
            {
                var platform = m_platformFormatter.DeserializeFrom(reader);
                var infoIndex = m_indexFormatter.DeserializeFrom(reader);
                // Info is resolved before Deserialize2, so subclasses receive it ready to pass to
                // their constructor.
                var info = SerializationContext.GetDictionary(platform)[infoIndex];
				return Deserialize2(info, reader);
            }
        }

        #endregion serialization
    }
}

/*
 * Adds a fixed platform to an info; the index, dictionary and names go to InfoBase unchanged, and
 * the platform is readable through IPlatformInfo.
 */
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Base
{
    public abstract class PlatformInfoBase<TIndex, TInfo> : InfoBase<TIndex, TInfo>, IPlatformInfo
        where TIndex : IEquatable<TIndex>, IComparable<TIndex>
        where TInfo : InfoBase<TIndex, TInfo>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly Quest.Shared.ProviderPlatforms m_platform;

        /// <summary>
        /// ActionInfo passes a single name through this params array.
        /// </summary>
        protected PlatformInfoBase(TIndex index, InfoDictionaryBase<TIndex, TInfo> dictionary, Quest.Shared.ProviderPlatforms platform, params string[] names)
            : base(index, dictionary, names)
        {
            m_platform = platform;
        }

        #region IPlatformInfo Members

        public Quest.Shared.ProviderPlatforms Platform
        {
            [DebuggerStepThrough]
            get { return m_platform; }
        }

        #endregion IPlatformInfo Members
    }
}

/*
 * Maps a platform to its info dictionary; ObjectWithPlatformInfo keeps one instance to find info
 * again after deserialization.
 */
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Base
{
    public abstract class ObjectWithInfoContext<TIndex, TInfo>
    {
        public abstract IInfoDictionary<TIndex, TInfo> GetDictionary(Quest.Shared.ProviderPlatforms platform);
    }
}

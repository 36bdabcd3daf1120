using System;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Resolves message infos per platform; the platform independent messages are those of
    /// <see cref="CommonMessages.Dictionary"/>.
    /// </summary>
    public sealed class ObjectWithMessageInfoContext : ObjectWithInfoContext<int, MessageInfo>
    {
        public override IInfoDictionary<int, MessageInfo> GetDictionary(ProviderPlatforms platform)
        {
            if (platform != ProviderPlatforms.PlatformIndependent)
            {
                throw new ArgumentException("No message dictionary for platform " + platform, "platform");
            }

            return CommonMessages.Dictionary;
        }
    }
}

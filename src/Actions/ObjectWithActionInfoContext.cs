/*
 * Supplies the action info dictionary for a platform by taking it from that platform's
 * ActionService.
 */
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Actions {
    public sealed class ObjectWithActionInfoContext: ObjectWithInfoContext<short, ActionInfo> {
        public override IInfoDictionary<short, ActionInfo> GetDictionary(ProviderPlatforms platform) {
            return GlobalServices.Get<ActionService>(platform).Infos;
        }
    }
}

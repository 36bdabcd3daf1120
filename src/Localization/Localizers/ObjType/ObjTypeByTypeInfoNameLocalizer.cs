/*
 * Localizes a TypeInfo by passing its Index to an injected int-keyed localizer and returning that
 * localizer's string unchanged.
 */
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Localization.Localizers.ObjType
{
    public class ObjTypeByTypeInfoNameLocalizer : Localizer<TypeInfo, string>
    {
        private readonly ILocalizer<int, string> m_localizer;

        /// <summary>
        /// The injected localizer is stored as is and reused for every call.
        /// </summary>
        public ObjTypeByTypeInfoNameLocalizer(ILocalizer<int, string> localizer)
        {
            m_localizer = localizer;
        }

        public override string Localize(TypeInfo value)
        {
            return m_localizer.Localize(value.Index); // by index
        }
    }
}

using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    /// <summary>
    /// Template of the children of the nodes of one object type.
    /// </summary>
    [DebuggerDisplay("Type:{TypeIndex}")]
    public sealed class TemplateItem : TemplateItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_typeIndex;

        public TemplateItem(int typeIndex)
        {
            m_typeIndex = typeIndex;
        }

        /// <summary> Тип объекта </summary>
        public int TypeIndex
        {
            [DebuggerStepThrough] get { return m_typeIndex; }
        }
    }
}

using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    /// <summary>
    /// Named folder of a template item; made by <see cref="TemplateItemBase.AddFolder"/>.
    /// </summary>
    [DebuggerDisplay("Folder:{Name}")]
    public sealed class TemplateFolder : TemplateItemBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string m_name;

        internal TemplateFolder(string name)
        {
            m_name = name;
        }

        public string Name
        {
            [DebuggerStepThrough] get { return m_name; }
        }
    }
}

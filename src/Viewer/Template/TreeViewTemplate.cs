namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    /// <summary>
    /// Template of a tree view: the object that <see cref="ITreeView{TIndex}.Initialize"/> takes
    /// and <see cref="ITreeView{TIndex}.Template"/> gives back. It has no members of its own.
    /// </summary>
    public sealed class TreeViewTemplate
    {
    }
}

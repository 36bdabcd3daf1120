namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
	/// <summary>
	/// Template of a tree view, handed to <see cref="ITreeView{TIndex}.Initialize"/>; its content
	/// is read by the platform's tree view.
	/// </summary>
	public sealed class TreeViewTemplate
	{
	}
}

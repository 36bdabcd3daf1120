using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.SyncObjects
{
	/// <summary>
	/// Row chosen in a view: the path of its object and the content of its node.
	/// </summary>
	/// <typeparam name="T">Type of the node content</typeparam>
	public sealed class SelectedRowObject<T> : ISearchLevelsDecorator<string>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly SearchLevels<string> m_levels;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly T m_content;

		public SelectedRowObject(SearchLevels<string> levels, T content)
		{
			m_levels = levels;
			m_content = content;
		}

		/// <summary> Путь к объекту </summary>
		public SearchLevels<string> Levels
		{
			[DebuggerStepThrough] get { return m_levels; }
		}

		/// <summary> Содержимое узла </summary>
		public T Content
		{
			[DebuggerStepThrough] get { return m_content; }
		}
	}
}

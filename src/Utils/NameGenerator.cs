using System.Text;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Utils
{
	/// <summary>
	/// Сборщик имени объекта: builds the display name of an object from its path.
	/// </summary>
	public class NameGenerator
	{
		/// <summary>
		/// Joins the names of the levels with a dot, from the first level to the last; levels
		/// without a name are left out, so levels "dbo" and "t1" give "dbo.t1".
		/// </summary>
		public virtual string Get(SearchLevels<string> levels)
		{
			StringBuilder result = new StringBuilder();
			foreach (SearchLevel<string> level in levels)
			{
				if (level.IsDefaultIndex)
					continue;
				if (result.Length != 0)
					result.Append('.');
				result.Append(level.Index);
			}
			return result.ToString();
		}
	}
}

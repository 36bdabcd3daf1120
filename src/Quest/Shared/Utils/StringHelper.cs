using System.Collections.Generic;
using System.Text;

namespace Quest.Shared.Utils
{
	/// <summary>
	/// String helpers.
	/// </summary>
	public static class StringHelper
	{
		/// <summary>
		/// Text of the items joined by the delimiter; a null item gives empty text.
		/// </summary>
		public static string CombineWithDelimiter<T>(string delimiter, IEnumerable<T> items)
		{
			StringBuilder builder = new StringBuilder();
			bool first = true;
			foreach (T item in items)
			{
				if (!first)
					builder.Append(delimiter);
				first = false;
				if (item != null)
					builder.Append(item.ToString());
			}
			return builder.ToString();
		}
	}
}

using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver
{
	/// <summary>
	/// A named way to build the shown name of an object from its path.
	/// </summary>
	public sealed class NameResolverInfo : NamedIndex<byte>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Func<SearchLevels<string>, string> m_resolve;

		public NameResolverInfo(byte index, string name, Func<SearchLevels<string>, string> resolve)
			: base(index, name)
		{
			m_resolve = resolve;
		}

		/// <summary>
		/// Shown name of the object at the path.
		/// </summary>
		public string Resolve(SearchLevels<string> levels)
		{
			return m_resolve(levels);
		}
	}
}

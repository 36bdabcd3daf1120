using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Types
{
	/// <summary>
	/// An object type, known by its type index; its name comes from a localizer.
	/// </summary>
	[DebuggerDisplay("Index:{Index}")]
	public sealed class TypeInfo
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_index;

		public TypeInfo(int index)
		{
			m_index = index;
		}

		/// <summary> Индекс типа объекта </summary>
		public int Index
		{
			[DebuggerStepThrough] get { return m_index; }
		}
	}
}

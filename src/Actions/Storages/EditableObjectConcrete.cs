using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
	/// <summary>
	/// Editable property whose value is loaded by the index it is kept under.
	/// </summary>
	public sealed class EditableObjectConcrete<TIndex, T> : EditableObject<T>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TIndex m_index;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Func<TIndex, T> m_loadMethod;

		public EditableObjectConcrete(TIndex index, Func<TIndex, T> loadMethod, bool isReadOnly)
			: base(isReadOnly)
		{
			m_index = index;
			m_loadMethod = loadMethod;
		}

		protected override T LoadValue()
		{
			return m_loadMethod(m_index);
		}
	}
}

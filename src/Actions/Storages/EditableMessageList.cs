using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
	/// <summary>
	/// Editable messages kept under an index. The list starts as a copy of the messages loaded
	/// for the index, so adding does not change the stored list until the storage writes it back.
	/// </summary>
	public sealed class EditableMessageList<TIndex> : EditableObject<MessageList>, IEnumerable<Message>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TIndex m_index;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Func<TIndex, IMessageList> m_loadMethod;

		/// <summary>
		/// The load method may return null for an index without messages.
		/// </summary>
		public EditableMessageList(TIndex index, Func<TIndex, IMessageList> loadMethod, bool isReadOnly)
			: base(isReadOnly)
		{
			m_index = index;
			m_loadMethod = loadMethod;
		}

		public void Add(Message message)
		{
			SetChanged();
			Value.Add(message);
		}

		protected override MessageList LoadValue()
		{
			var list = new MessageList();
			var loaded = m_loadMethod(m_index);
			if (loaded != null)
			{
				foreach (var message in loaded)
					list.Add(message);
			}
			return list;
		}

		public IEnumerator<Message> GetEnumerator()
		{
			return Value.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

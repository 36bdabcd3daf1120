/*
 * Gives each index an editable message list that loads on first read, from the new container or
 * else the earlier one; the base storage writes only a changed list back to the new container.
 */
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
	/// <summary>
	/// Storage of the messages of each index.
	/// </summary>
	public sealed class MessagesManageStorage<T> : ManageStorage<T, MessageList, IMessageList, MessageList, EditableMessageList<T>>
	{
		public MessagesManageStorage(ObjectDictionaryContainer<T, MessageList> container, IDictionaryContainer<T, IMessageList> oldContainer)
			: base(container, oldContainer)
		{
		}

		public override EditableMessageList<T> GetEditObject(T index)
		{
			// Each call makes a fresh list; LoadMessages runs only when its Value is first read.
			return new EditableMessageList<T>(index, LoadMessages, false);
		}

		/// <summary>
		/// The new messages, else the earlier ones, else null.
		/// </summary>
		private IMessageList LoadMessages(T index)
		{
			MessageList list;
			if (Container.TryGetValue(index, out list))
				return list;

			IMessageList oldList;
			if (OldContainer != null && OldContainer.TryGetValue(index, out oldList))
				return oldList;

			// EditableMessageList takes null as no messages and starts empty.
			return null;
		}
	}
}

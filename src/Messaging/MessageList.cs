using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// List of <see cref="Message"/>. It cannot be changed after it is created.
    /// </summary>
    public sealed class MessageList : IMessageList
    {
        readonly List<Message> m_list;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageList"/> class.
        /// </summary>
        public MessageList()
        {
            m_list = new List<Message>();
        }

        /// <summary>
        /// Takes the list as given without checking it, so deserialized messages skip the
        /// argument-count validation done in Add.
        /// </summary>
        private MessageList(List<Message> list)
        {
            m_list = list;
        }

        /// <summary>
        /// Gets the number of messages actually contained in the <see cref="MessageList"/>.
        /// </summary>
        public int Count
        {
            get { return m_list.Count; }
        }

        /// <summary>
        /// Adds an element to the list.
        /// </summary>
        /// <param name="message">Message to be added.</param>
        /// <remarks>Please note that this method changes the state of the instance</remarks>
        /// <exception cref="ArgumentNullException"><paramref name="message"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">arguments of <paramref name="message"/> is invalid.</exception>
        public void Add(Message message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            // Rejects messages whose declared arguments are not all set, so stored messages always
            // have complete arguments.
            if (!message.CheckArguments())
            {
                throw new ArgumentException("Message has invalid arguments' count", nameof(message));
            }

            m_list.Add(message);
        }

        /// <summary>
        /// Merges this list with <paramref name="messageList"/>
        /// </summary>
        /// <param name="messageList">Message list to merge.</param>
        public IMessageList Merge(MessageList messageList)
        {
            // Returns a new merged view and leaves this list unchanged. Later Adds to either list
            // still show through the view.
            return new MergedMessageList(this, messageList);
        }

        /// <summary>
        /// Sets the capacity to the actual number of elements in the <see cref="MessageList"/>.
        /// </summary>
        public void TrimExcess()
        {
            // Can be called once filling is done, to free unused capacity.
            m_list.TrimExcess();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// An enumerator that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<Message> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        /// <summary>
        /// Represents formatter used to serialize/deserialize <see cref="MessageList"/>.
        /// </summary>
        public sealed class Formatter : ClassFormatter<MessageList>
        {
            readonly Formatter<List<Message>> m_listFormatter;
            /// <summary>
            /// Initializes a new instance of the <see cref="Formatter"/> class.
            /// </summary>
            public Formatter()
            {
                m_listFormatter = Formatters.GetFormatter<List<Message>>();
            }

            /// <summary>
            /// Serializes not-null <paramref name="value"/> to <paramref name="writer"/>.
            /// </summary>
            /// <param name="value">Value to serialize.</param>
            /// <param name="writer">Stream to save.</param>
            protected override void SerializeNotNullTo(MessageList value, BinaryWriter writer)
            {
                // Only the inner list is written, with no header of its own. The ClassFormatter
                // base handles null.
                m_listFormatter.SerializeTo(value.m_list, writer);
            }

            /// <summary>
            /// Deserializes not-null object from <paramref name="reader"/>.
            /// </summary>
            /// <param name="reader">Reader to read.</param>
            /// <returns>Deserialized value</returns>
            protected override MessageList DeserializeNotNullFrom(BinaryReader reader)
            {
                return new MessageList(m_listFormatter.DeserializeFrom(reader));
            }
        }
    }
}

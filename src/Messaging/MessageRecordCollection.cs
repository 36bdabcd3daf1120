using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// List of <see cref="MessageRecord{T}"/> whose texts are made by one localizer.
    /// </summary>
    /// <typeparam name="T">The type of key for messages.</typeparam>
    [Serializable]
    public sealed class MessageRecordCollection<T> : IEnumerable<MessageRecord<T>>
    {
        readonly List<MessageRecord<T>> m_list;
        [NonSerialized]
        Localizer<Message, string> m_localizer;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageRecordCollection{T}"/> class.
        /// </summary>
        /// <param name="capacity">Number of records the collection can hold before it grows.</param>
        public MessageRecordCollection(int capacity)
        {
            m_list = new List<MessageRecord<T>>(capacity);
        }

        /// <summary>
        /// Gets or sets the localizer that makes the text of every record; setting it applies it to
        /// the records already added.
        /// </summary>
        public Localizer<Message, string> Localizer
        {
            [DebuggerStepThrough]
            get { return m_localizer; }
            set
            {
                m_localizer = value;
                foreach (var record in m_list)
                {
                    record.SetLocalizer(value);
                }
            }
        }

        /// <summary>
        /// Adds <paramref name="record"/> and applies <see cref="Localizer"/> to it.
        /// </summary>
        public void Add(MessageRecord<T> record)
        {
            record.SetLocalizer(m_localizer);
            m_list.Add(record);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the records.
        /// </summary>
        public IEnumerator<MessageRecord<T>> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

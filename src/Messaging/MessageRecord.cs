using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Localization;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Represents pair of <see cref="Message"/> and its key.
    /// </summary>
    /// <typeparam name="T">The type of key for message.</typeparam>
    [Serializable]
    [SerializableFormatter(typeof(MessageRecord<>.Formatter))]
    public sealed class MessageRecord<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly T m_key;
        readonly Message m_message;
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string m_text;
        [NonSerialized]
        Localizer<Message, string> m_localizer;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageRecord{T}"/> class with key and message.
        /// </summary>
        /// <param name="key">The key to identify messages.</param>
        /// <param name="message">Message of this record.</param>
        /// <exception cref="ArgumentNullException"><paramref name="key"/>, or <paramref name="message"/> is <c>null</c>.</exception>
        public MessageRecord(T key, Message message)
        {
            // For a value-type T this check never fails.
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            m_message = message;
            m_key = key;
        }

        /// <summary>
        /// Gets the <see cref="MessageArgumentInfo"/> and its value pairs.
        /// </summary>
        public MessageArgumentCollection Arguments
        {
            get { return m_message.Arguments; }
        }

        /// <summary>
        /// Gets message's descriptor.
        /// </summary>
        public MessageInfo Info
        {
            get { return m_message.Info; }
        }

        /// <summary>
        /// Gets message's type.
        /// </summary>
        public MessageTypes Type
        {
            get { return m_message.Info.Type; }
        }

        /// <summary>
        /// Gets the key of this message.
        /// </summary>
        public T Key
        {
            get { return m_key; }
        }

        /// <summary>
        /// Gets ID of this message.
        /// </summary>
        public int MessageInfoIndex
        {
            get { return m_message.Info.Index; }
        }

        /// <summary>
        /// Gets the text displayed in messages window.
        /// </summary>
        public string Text
        {
            get
            {
                // The localized text is cached; it is reset when the localizer changes and is not
                // serialized.
                if (m_text == null)
                {
                    if (m_localizer == null)
                    {
                        // Text is available only after SetLocalizer has been called. A
                        // deserialized record has no localizer until it is set again.
                        throw new ApplicationException("Localizer is not initialized");
                    }

                    m_text = m_localizer.Localize(m_message);
                }

                return m_text;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the message is already localized.
        /// </summary>
        public bool Localized
        {
            // Reports whether a localizer is set, not whether the text has been produced yet.
            get { return m_localizer != null; }
        }

        internal void SetLocalizer(Localizer<Message, string> localizer)
        {
            m_localizer = localizer;
            // Clears the cache so that text from the previous localizer is not returned.
            m_text = null;
        }

        private sealed class Formatter : Formatter<MessageRecord<T>>
        {
            readonly Formatter<T> m_keyFormatter = Formatters.GetFormatter<T>();
            readonly Formatter<Message> m_messageFormatter = Formatters.GetFormatter<Message>();
            public override void SerializeTo(MessageRecord<T> value, BinaryWriter writer)
            {
                // The message is written before the key, and DeserializeFrom must read them in
                // that same order.
                m_messageFormatter.SerializeTo(value.m_message, writer);
                m_keyFormatter.SerializeTo(value.m_key, writer);
            }

            public override MessageRecord<T> DeserializeFrom(BinaryReader reader)
            {
                var message = m_messageFormatter.DeserializeFrom(reader);
                var key = m_keyFormatter.DeserializeFrom(reader);
                // Goes through the constructor, so a null key or message read from the stream
                // throws ArgumentNullException.
                return new MessageRecord<T>(key, message);
            }
        }
    }
}

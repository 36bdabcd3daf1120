using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared.Serialization;
using Quest.Shared.Decorators.Values;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Implements basic message object.
    /// </summary>
    /// <remarks>It is immutable</remarks>
    [Serializable]
    [SerializableFormatter(typeof(Formatter))]
    public sealed class Message : ObjectWithPlatformInfo<int, MessageInfo, ObjectWithMessageInfoContext>, IEnumerable<KeyValuePair<MessageArgumentInfo, IValue>>
    {
        [NonSerialized]
        private MessageArgumentCollection m_arguments;

        /// <summary>
        /// Binary form of the arguments. It is filled only while serialization runs, because the
        /// arguments collection itself is not serialized.
        /// </summary>
        private byte[] m_argumentsSerialize;

        #region Serialization related
        static void WriteArguments(MessageInfo info, MessageArgumentCollection arguments, BinaryWriter writer)
        {
            if (!info.HasArguments)
            {
                return;
            }

            // Layout: an Int32 count, then for each argument its Index followed by its value.
            // ReadArguments reads the Index back as Int16, so Index must be a 16-bit type for the
            // stream to line up.
            writer.Write(arguments.Count);
            foreach (var argument in arguments)
            {
                writer.Write(argument.Key.Index);
                argument.Key.Serialize(argument.Value, writer);
            }
        }

        static MessageArgumentCollection ReadArguments(MessageInfo info, BinaryReader reader)
        {
            // Mirrors WriteArguments: when the message has no arguments nothing was written, so
            // nothing is read.
            if (!info.HasArguments)
            {
                return MessageArgumentCollection.Empty;
            }

            var argumentsCount = reader.ReadInt32();
            var arguments = new MessageArgumentCollection(argumentsCount);
            for (var i = 0; i < argumentsCount; i++)
            {
                var key = reader.ReadInt16();
                // The stored Index resolves the descriptor, which knows how to read the value. An
                // unknown index fails here.
                var argumentInfo = info.Arguments[key];
                var value = argumentInfo.Deserialize(reader);
                arguments.Add(argumentInfo, value);
            }

            return arguments;
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Message"/> class.
        /// </summary>
        /// <param name="info">Platform information.</param>
        public Message(MessageInfo info) : base(info)
        {
            // Messages without arguments share the immutable Empty collection, so Add must never
            // reach it for them.
            if (info.HasArguments)
            {
                m_arguments = new MessageArgumentCollection(info.Arguments.Count);
            }
            else
            {
                m_arguments = MessageArgumentCollection.Empty;
            }
        }

        /// <summary>
        /// Used by the formatter to attach arguments that were already read from the stream.
        /// </summary>
        private Message(MessageInfo info, MessageArgumentCollection arguments)
            : base(info)
        {
            m_arguments = arguments;
        }

        /// <summary>
        /// Returns collection of arguments used by this instance.
        /// </summary>
        public MessageArgumentCollection Arguments
        {
            get { return m_arguments; }
        }

        /// <summary>
        /// Adds message argument.
        /// </summary>
        /// <typeparam name="TValue">The type of the value of message argument.</typeparam>
        /// <param name="info">Message argument descriptor.</param>
        /// <param name="value">Message argument value.</param>
        public void Add<TValue>(MessageArgumentInfo<TValue> info, TValue value)
        {
            Add(info, new ValueDecorator<TValue>(value));
        }

        /// <summary>
        /// Adds message argument.
        /// </summary>
        /// <typeparam name="TValue">The type of the value of message argument.</typeparam>
        /// <param name="info">Message argument descriptor.</param>
        /// <param name="value">Message argument value.</param>
        public void Add<TValue>(MessageArgumentInfo<TValue> info, ValueDecorator<TValue> value)
        {
            // Only descriptors declared by this message's info are accepted. A duplicate is
            // rejected by the dictionary add below.
            if (!Info.Arguments.ContainsKey(info.Index))
            {
                throw new ArgumentException("Message's arguments doesn't contain argument " + info, nameof(info));
            }

            m_arguments.Add(info, value);
        }

        /// <summary>
        /// Returns value indicating whether this message has valid arguments.
        /// </summary>
        public bool CheckArguments()
        {
            // Valid only when every declared argument has been supplied. Because keys are unique,
            // equal counts mean all of them are present.
            if (m_arguments.Count != Info.Arguments.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// An enumerator that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<MessageArgumentInfo, IValue>> GetEnumerator()
        {
            return m_arguments.GetEnumerator();
        }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            if (!Info.HasArguments)
            {
                // Cleared so that stale bytes are never written out.
                m_argumentsSerialize = null;
                return;
            }

            using (var mem = new MemoryStream())
            {
                WriteArguments(Info, m_arguments, new BinaryWriter(mem));
                mem.Position = 0;
                // Sized from the stream length after writing. The cast assumes the payload is
                // smaller than 2 GB.
                m_argumentsSerialize = new byte[mem.Length];
                mem.Read(m_argumentsSerialize, 0, (int)mem.Length);
            }
        }

        [OnSerialized]
        private void OnSerialized(StreamingContext context)
        {
            // The buffer is needed only during serialization, so it is released afterwards.
            m_argumentsSerialize = null;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (!Info.HasArguments)
            {
                // Restores the shared empty collection, because the field is not serialized and is
                // null after deserialization.
                m_arguments = MessageArgumentCollection.Empty;
            }
            else
            {
                // Relies on OnSerializing having filled the buffer whenever HasArguments is true.
                using (var mem = new MemoryStream(m_argumentsSerialize))
                {
                    m_arguments = ReadArguments(Info, new BinaryReader(mem));
                }
            }

            m_argumentsSerialize = null;
        }

        private sealed class Formatter : FormatterBase<Message>
        {
            protected override void Serialize2(Message value, BinaryWriter writer)
            {
                // The custom formatter writes only the arguments, with the same layout as the byte
                // buffer. The info is handled by the base formatter.
                WriteArguments(value.Info, value.m_arguments, writer);
            }

            protected override Message Deserialize2(MessageInfo info, BinaryReader reader)
            {
                var arguments = ReadArguments(info, reader);
                return new Message(info, arguments);
            }
        }
    }
}

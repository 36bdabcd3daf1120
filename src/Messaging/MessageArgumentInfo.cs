using System.Diagnostics;
using System.IO;
using Quest.Shared.Decorators.Values;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Message argument descriptor: index, name, the placeholder replaced by its value in message
    /// templates, and the binary serializer for its values.
    /// </summary>
    public abstract class MessageArgumentInfo : InfoBase<short, MessageArgumentInfo>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly string m_messageReplaceName;

        protected MessageArgumentInfo(short index, string name, InfoDictionaryBase<short, MessageArgumentInfo> dictionary)
            : base(index, dictionary, name)
        {
            m_messageReplaceName = "{" + name + "}";
        }

        /// <summary>
        /// Gets the placeholder that message templates hold for this argument: its name in braces,
        /// as <c>{Obj}</c>.
        /// </summary>
        public string MessageReplaceName
        {
            [DebuggerStepThrough]
            get { return m_messageReplaceName; }
        }

        #region serialization

        /// <summary>
        /// Writes the argument value; <paramref name="value"/> must be an <see cref="IValue{T}"/> of
        /// the argument's value type, or the cast throws InvalidCastException.
        /// </summary>
        public void Serialize(IValue value, BinaryWriter writer)
        {
            this.GeneralSerialize(value, writer);
        }

        protected abstract void GeneralSerialize(IValue value, BinaryWriter writer);

        /// <summary>
        /// Reads an argument value written by <see cref="Serialize"/>.
        /// </summary>
        public IValue Deserialize(BinaryReader reader)
        {
            return this.GeneralDeserialize(reader);
        }

        protected abstract IValue GeneralDeserialize(BinaryReader reader);

        #endregion serialization
    }

    /// <summary>
    /// Binds a message argument to its value type and the formatter of its values.
    /// </summary>
    public sealed class MessageArgumentInfo<TValue> : MessageArgumentInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly Formatter<TValue> m_formatter;

        public MessageArgumentInfo(short index, string name, InfoDictionaryBase<short, MessageArgumentInfo> dictionary, Formatter<TValue> formatter)
            : base(index, name, dictionary)
        {
            m_formatter = formatter;
        }

        protected sealed override void GeneralSerialize(IValue value, BinaryWriter writer)
        {
            m_formatter.SerializeTo(((IValue<TValue>)value).Value, writer);
        }

        /// <summary>
        /// Returns the value read as an <see cref="IValue{T}"/> of <typeparamref name="TValue"/>.
        /// </summary>
        protected sealed override IValue GeneralDeserialize(BinaryReader reader)
        {
            return new ValueDecorator<TValue>(m_formatter.DeserializeFrom(reader));
        }
    }
}

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Message descriptor: index, name, platform, type, module and the arguments a message of it
    /// carries.
    /// </summary>
    public sealed class MessageInfo : PlatformInfoBase<int, MessageInfo>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly MessageTypes m_type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly ModuleInfo m_module;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly ReadOnlyDictionary<short, MessageArgumentInfo> m_arguments;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageInfo"/> class and adds it to
        /// <paramref name="dictionary"/>.
        /// </summary>
        /// <param name="index">Unique index of the message.</param>
        /// <param name="name">Name of the message.</param>
        /// <param name="dictionary">Dictionary the message belongs to.</param>
        /// <param name="type">Type of the message.</param>
        /// <param name="module">Module raising the message.</param>
        /// <param name="platform">Platform of the message.</param>
        /// <param name="arguments">Arguments of the message; their indexes must be unique.</param>
        public MessageInfo(int index, string name, InfoDictionaryBase<int, MessageInfo> dictionary, MessageTypes type, ModuleInfo module, ProviderPlatforms platform, params MessageArgumentInfo[] arguments)
            : base(index, dictionary, platform, name)
        {
            m_type = type;
            m_module = module;

            var dict = new Dictionary<short, MessageArgumentInfo>(arguments.Length);
            foreach (var argument in arguments)
            {
                dict.Add(argument.Index, argument);
            }

            m_arguments = new ReadOnlyDictionary<short, MessageArgumentInfo>(dict);
        }

        /// <summary>
        /// Gets type of the message.
        /// </summary>
        public MessageTypes Type
        {
            [DebuggerStepThrough]
            get { return m_type; }
        }

        /// <summary>
        /// Gets module raising the message.
        /// </summary>
        public ModuleInfo Module
        {
            [DebuggerStepThrough]
            get { return m_module; }
        }

        /// <summary>
        /// Gets arguments of the message by their index.
        /// </summary>
        public ReadOnlyDictionary<short, MessageArgumentInfo> Arguments
        {
            [DebuggerStepThrough]
            get { return m_arguments; }
        }

        /// <summary>
        /// Gets a value indicating whether the message has arguments.
        /// </summary>
        public bool HasArguments
        {
            get { return m_arguments.Count != 0; }
        }
    }
}

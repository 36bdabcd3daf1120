/*
 * Gives a remotable wrapper around a message container. On each GetMessages call it builds a new
 * record collection through its factory.
 */
using System;
using Quest.Schema.Common.Interfaces.Messaging;
using Diagnostics = System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions.Viewer {
    public sealed class MessageContainerViewer<T>: MarshalByRefObject, IMessageContainerViewer<T> {
        private readonly IMessageContainer<T> m_messageContainer;
        private readonly MessageRecordFactory<T> m_messageFactory;

        public MessageContainerViewer(IMessageContainer<T> messageContainer): this(messageContainer,
                                                                                   new MessageRecordFactory<T>()) {
        }

        /// <summary>
        /// Neither argument is checked. A null container makes GetMessages return null, and a null
        /// factory makes it throw NullReferenceException.
        /// </summary>
        public MessageContainerViewer(IMessageContainer<T> messageContainer, MessageRecordFactory<T> messageFactory) {
            m_messageContainer = messageContainer;
            m_messageFactory = messageFactory;
        }

        public IMessageContainer<T> Container {
            [Diagnostics.DebuggerStepThrough]
            get { return m_messageContainer; }
        }
        private IMessageContainer<T> MessageContainer {
            [Diagnostics.DebuggerStepThrough]
            get { return m_messageContainer; }
        }

        public MessageRecordCollection<T> GetMessages() {
            return m_messageFactory.GetMessages(MessageContainer);
        }
    }
}

/*
 * Flattens a keyed message container into one MessageRecordCollection, where each record pairs a
 * key with one of that key's messages. The collection is presized and given the default localizer.
 */
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Shared.Localization;
using Diagnostics = System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions.Viewer {
    public sealed class MessageRecordFactory<T> {
        private readonly Localizer<Message, string> m_defaultLocalizer;

        public MessageRecordFactory(): this(null) { }

        public MessageRecordFactory(Localizer<Message, string> defaultLocalizer) {
            m_defaultLocalizer = defaultLocalizer;
        }

        private Localizer<Message, string> DefaultLocalizer {
            [Diagnostics.DebuggerStepThrough]
            get { return m_defaultLocalizer; }
        }

        public MessageRecordCollection<T> GetMessages(IMessageContainer<T> messages) {
            // A null container yields null rather than an empty collection.
            if (messages == null) return null;

            // The first pass sums list sizes only to presize the collection. The records come from
            // KeyValuePairs, grouped by key in that enumeration's order.
            int count = 0;
            foreach (IMessageList list in messages) {
                count+= list.Count;
            }
            // The localizer is null when the parameterless constructor was used.
            MessageRecordCollection<T> records = new MessageRecordCollection<T>(count) {Localizer = DefaultLocalizer};
            foreach (var keyValuePair in messages.KeyValuePairs) {
                foreach (Message msg in keyValuePair.Value) {
                    records.Add(new MessageRecord<T>(keyValuePair.Key, msg));
                }
            }
            return records;
        }
    }
}

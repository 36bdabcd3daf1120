/*
 * Presents several MessageList parts as one sequence of messages, as returned by
 * MessageList.Merge. Enumeration walks the parts in the order they were added; Count sums their
 * counts once and caches the total until Merge appends a part.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    internal sealed class MergedMessageList : IMessageList
    {
        readonly List<MessageList> m_lists;
        int? m_count;

        public MergedMessageList(params MessageList[] lists)
        {
            if (lists.Length == 0)
            {
                throw new ApplicationException("Lists is empty");
            }

            m_lists = new List<MessageList>(lists);
        }

        #region IEnumerable

        public IEnumerator<Message> GetEnumerator()
        {
            foreach (var messageList in m_lists)
            {
                foreach (var message in messageList)
                {
                    yield return message;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        public int Count
        {
            get
            {
                if (m_count == null)
                {
                    // The total is computed on first read and then reused: for example, parts
                    // holding 2 and 3 messages give 5.
                    m_count = 0;
                    foreach (var messageList in m_lists)
                    {
                        m_count += messageList.Count;
                    }
                }

                return m_count.Value;
            }
        }

        public IMessageList Merge(MessageList messageList)
        {
            // The part is appended in place and this same instance is returned, so repeated merges
            // extend one wrapper instead of nesting new ones; clearing the cached count makes the
            // next Count read sum again.
            m_lists.Add(messageList);
            m_count = null;

            return this;
        }
    }
}

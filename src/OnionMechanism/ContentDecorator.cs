using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// Holds a content together with the decorators of its children.
    /// </summary>
    /// <typeparam name="TKey">The type of key that identifies the content.</typeparam>
    /// <typeparam name="TContent">The type of content.</typeparam>
    [Serializable]
    public sealed class ContentDecorator<TKey, TContent>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly TContent m_content;
        /// <summary>
        /// Created on the first child added; <c>null</c> while there is none.
        /// </summary>
        List<ContentDecorator<TKey, TContent>> m_children;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentDecorator{TKey,TContent}"/> class.
        /// </summary>
        /// <param name="content">Decorated content.</param>
        public ContentDecorator(TKey key, TContent content)
        {
            m_content = content;
        }

        /// <summary>
        /// Gets decorated content.
        /// </summary>
        public TContent Content
        {
            [DebuggerStepThrough]
            get { return m_content; }
        }

        /// <summary>
        /// Gets the decorators of the children in the order they were added.
        /// </summary>
        public IEnumerable<ContentDecorator<TKey, TContent>> Children
        {
            get
            {
                if (m_children == null)
                {
                    yield break;
                }

                foreach (var child in m_children)
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Adds <paramref name="child"/> as a child of this content.
        /// </summary>
        /// <param name="child">Decorator of the child content.</param>
        public void AddChild(ContentDecorator<TKey, TContent> child)
        {
            if (m_children == null)
            {
                m_children = new List<ContentDecorator<TKey, TContent>>();
            }

            m_children.Add(child);
        }
    }
}

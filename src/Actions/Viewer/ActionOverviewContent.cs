/*
 * Defines serializable overview payloads for an action: an empty base class, a variant that
 * carries a comment type, and a variant that copies a property dictionary into a list of view
 * records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Shared.Collections;
using Diagnostics = System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions.Viewer {
    [Serializable]
    public class ActionOverviewContent {
    }

    [Serializable]
    public sealed class CommentActionOverviewContent: ActionOverviewContent {
        [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)]
        private readonly CommentTypes m_type;

        public CommentActionOverviewContent(CommentTypes type) {
            m_type = type;
        }

        public CommentTypes Type {
            [Diagnostics.DebuggerStepThrough]
            get { return m_type; }
        }
    }

    [Serializable]
    public sealed class PropActionOverviewContent: ActionOverviewContent {
        [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IList<PropertyViewRecord> m_properties;

        /// <summary>
        /// A null or empty dictionary leaves the list null, and Properties then returns the shared
        /// empty NullList. The record order follows the dictionary's enumeration order.
        /// </summary>
        public PropActionOverviewContent(IDictionary<PropertyInfo, IPropertyValue> properties) {
            if (properties != null && properties.Count > 0) {
                m_properties = new List<PropertyViewRecord>(properties.Count);
                foreach (var pair in properties) {
                    m_properties.Add(new PropertyViewRecord(pair.Key, pair.Value));
                }
            }
        }

        public IList<PropertyViewRecord> Properties {
            [Diagnostics.DebuggerStepThrough]
            get { return m_properties ?? NullList<PropertyViewRecord>.Instance; }
        }
    }
}

/*
 * Pairs one property with its value as a single row that a view lists. Both references are fixed
 * at construction and exposed only through read-only getters.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    /// <summary>
    /// One property and its value, as a view lists them.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{Property}: {Value}")]
    public sealed class PropertyViewRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PropertyInfo m_property;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IPropertyValue m_value;

        public PropertyViewRecord(PropertyInfo property, IPropertyValue value)
        {
            // Neither argument is checked, so a record can hold a null property or a null value,
            // and readers of Property and Value must allow for that.
            m_property = property;
            m_value = value;
        }

        public PropertyInfo Property
        {
            [DebuggerStepThrough] get { return m_property; }
        }

        public IPropertyValue Value
        {
            [DebuggerStepThrough] get { return m_value; }
        }
    }
}

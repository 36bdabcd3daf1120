using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.Collection
{
	/// <summary>
	/// Property values kept by property. The values are not changed in place, so a clone shares
	/// them.
	/// </summary>
	[SerializableFormatter(typeof(Formatter))]
	public sealed class PropertyCollection : IPropertyCollection
	{
		/// <summary>
		/// Writes the count, then each property followed by its value written by that property.
		/// </summary>
		private sealed class Formatter : ClassFormatter<PropertyCollection>
		{
			private readonly Formatter<PropertyInfo> m_propertyFormatter = Formatters.GetFormatter<PropertyInfo>();

			protected override void SerializeNotNullTo(PropertyCollection value, BinaryWriter writer)
			{
				writer.Write(value.m_values.Count);
				foreach (var pair in value.m_values)
				{
					m_propertyFormatter.SerializeTo(pair.Key, writer);
					pair.Key.Serialize(pair.Value, writer);
				}
			}

			protected override PropertyCollection DeserializeNotNullFrom(BinaryReader reader)
			{
				int count = reader.ReadInt32();
				var collection = new PropertyCollection(count);
				for (int i = 0; i < count; i++)
				{
					var property = m_propertyFormatter.DeserializeFrom(reader);
					collection.m_values.Add(property, property.Deserialize(reader));
				}
				return collection;
			}
		}

		private readonly Dictionary<PropertyInfo, IPropertyValue> m_values;

		public PropertyCollection()
		{
			m_values = new Dictionary<PropertyInfo, IPropertyValue>();
		}

		private PropertyCollection(int capacity)
		{
			m_values = new Dictionary<PropertyInfo, IPropertyValue>(capacity);
		}

		/// <summary>
		/// Getting a property that has no value throws KeyNotFoundException.
		/// </summary>
		public IPropertyValue this[PropertyInfo property]
		{
			get { return m_values[property]; }
			set { m_values[property] = value; }
		}

		public PropertyCollection Clone()
		{
			var clone = new PropertyCollection(m_values.Count);
			foreach (var pair in m_values)
				clone.m_values.Add(pair.Key, pair.Value);
			return clone;
		}

		public IEnumerator<KeyValuePair<PropertyInfo, IPropertyValue>> GetEnumerator()
		{
			return m_values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

using System.IO;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Shared;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
	/// <summary>
	/// Description of an object property: index, name, platform and the serializer of its values.
	/// </summary>
	[SerializableFormatter(typeof(Formatter))]
	public abstract class PropertyInfo : PlatformInfoBase<int, PropertyInfo>
	{
		/// <summary>
		/// When deserialized, a property is looked up by index in the PropertyService of its
		/// platform.
		/// </summary>
		private sealed class Formatter : PlatformInfoFormatter<int, PropertyInfo>
		{
			public Formatter()
				: base(platform => GlobalServices.Get<PropertyService>(platform).Properties)
			{
			}
		}

		protected PropertyInfo(int index, string name, InfoDictionaryBase<int, PropertyInfo> dictionary, ProviderPlatforms platform)
			: base(index, dictionary, platform, name)
		{
		}

		/// <summary>
		/// Writes a value of this property; the value must be of the property's value type.
		/// </summary>
		public void Serialize(IPropertyValue value, BinaryWriter writer)
		{
			GeneralSerialize(value, writer);
		}

		public IPropertyValue Deserialize(BinaryReader reader)
		{
			return GeneralDeserialize(reader);
		}

		protected abstract void GeneralSerialize(IPropertyValue value, BinaryWriter writer);

		protected abstract IPropertyValue GeneralDeserialize(BinaryReader reader);
	}

	/// <summary>
	/// Property whose values are of type <typeparamref name="T"/>.
	/// </summary>
	public sealed class PropertyInfo<T> : PropertyInfo
	{
		private readonly Formatter<T> m_formatter;

		/// <summary>
		/// Without a formatter the general formatter of <typeparamref name="T"/> is used.
		/// </summary>
		public PropertyInfo(int index, string name, InfoDictionaryBase<int, PropertyInfo> dictionary, ProviderPlatforms platform, Formatter<T> formatter)
			: base(index, name, dictionary, platform)
		{
			m_formatter = formatter ?? Formatters.GetFormatter<T>();
		}

		protected override void GeneralSerialize(IPropertyValue value, BinaryWriter writer)
		{
			m_formatter.SerializeTo(((IPropertyValue<T>) value).Value, writer);
		}

		protected override IPropertyValue GeneralDeserialize(BinaryReader reader)
		{
			return new PropertyValue<T>(m_formatter.DeserializeFrom(reader));
		}
	}
}

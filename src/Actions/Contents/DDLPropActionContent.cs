using System;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Actions.Contents
{
	/// <summary>
	/// Content of an action on a schema object together with the object's properties.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public class DDLPropActionContent : DDLActionContent
	{
		private sealed class Formatter : FormatterBase<DDLPropActionContent>
		{
		}

		private static readonly Formatter<PropertyCollection> ms_propertiesFormatter = Formatters.GetFormatter<PropertyCollection>();

		/// <summary>
		/// Created on first request; null while the action has no properties.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PropertyCollection m_properties;

		/// <summary>
		/// Properties of the object, changed in place.
		/// </summary>
		public IPropertyCollection GetPropertiesEdit()
		{
			if (m_properties == null)
				m_properties = new PropertyCollection();

			return m_properties;
		}

		/// <summary>
		/// The copy gets its own clone of the properties.
		/// </summary>
		public override ActionContent Copy()
		{
			var copy = (DDLPropActionContent) base.Copy();
			copy.m_properties = m_properties == null ? null : m_properties.Clone();
			return copy;
		}

		protected override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			ms_propertiesFormatter.SerializeTo(m_properties, writer);
		}

		protected override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			m_properties = ms_propertiesFormatter.DeserializeFrom(reader);
		}
	}
}

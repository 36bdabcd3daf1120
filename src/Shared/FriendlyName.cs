using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Shared
{
	/// <summary>
	/// Name shown for a source, with an optional description.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	[DebuggerDisplay("{ToString()}")]
	public sealed class FriendlyName
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string m_name;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string m_description;

		/// <param name="name">Shown name</param>
		/// <param name="description">Description shown after the name; may be null</param>
		public FriendlyName(string name, string description)
		{
			m_name = name;
			m_description = description;
		}

		public string Name
		{
			[DebuggerStepThrough] get { return m_name; }
		}

		public string Description
		{
			[DebuggerStepThrough] get { return m_description; }
		}

		/// <summary>
		/// The name, followed by the description in parentheses when there is one.
		/// </summary>
		public override string ToString()
		{
			if (string.IsNullOrEmpty(m_description))
				return m_name;
			return string.Format("{0} ({1})", m_name, m_description);
		}

		/// <summary>
		/// Writes the name, then the description.
		/// </summary>
		private sealed class Formatter : CompatibilityByteClassFormatter<FriendlyName>
		{
			private readonly Formatter<string> m_stringFormatter = Formatters.GetFormatter<string>();

			protected override void ProtectedSerializeTo(FriendlyName value, BinaryWriter writer)
			{
				m_stringFormatter.SerializeTo(value.m_name, writer);
				m_stringFormatter.SerializeTo(value.m_description, writer);
			}

			protected override FriendlyName ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				string name = m_stringFormatter.DeserializeFrom(reader);
				string description = m_stringFormatter.DeserializeFrom(reader);
				return new FriendlyName(name, description);
			}

			protected override byte GetCompatibilityVersion(FriendlyName value)
			{
				return 1;
			}
		}
	}
}

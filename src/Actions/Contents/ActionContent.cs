using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Actions.Contents
{
	/// <summary>
	/// Data of an action besides its info, id and sub-actions; the base content holds only the
	/// group flags. Each content type has its own formatter, derived from FormatterBase.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public class ActionContent
	{
		/// <summary>
		/// Writes a content through its Serialize and reads it into a new instance through its
		/// Deserialize.
		/// </summary>
		protected abstract class FormatterBase<T> : ClassFormatter<T> where T : ActionContent, new()
		{
			protected sealed override void SerializeNotNullTo(T value, BinaryWriter writer)
			{
				value.Serialize(writer);
			}

			protected sealed override T DeserializeNotNullFrom(BinaryReader reader)
			{
				var content = new T();
				content.Deserialize(reader);
				return content;
			}
		}

		private sealed class Formatter : FormatterBase<ActionContent>
		{
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ActionConfigurations m_configuration;

		public ActionConfigurations Configuration
		{
			[DebuggerStepThrough]
			get { return m_configuration; }
			set { m_configuration = value; }
		}

		public bool BeginGroup
		{
			get { return (m_configuration & ActionConfigurations.BeginGroup) == ActionConfigurations.BeginGroup; }
		}

		public bool EndGroup
		{
			get { return (m_configuration & ActionConfigurations.EndGroup) == ActionConfigurations.EndGroup; }
		}

		/// <summary>
		/// Returns an independent copy of the same type; contents holding mutable objects copy them
		/// too.
		/// </summary>
		public virtual ActionContent Copy()
		{
			return (ActionContent) MemberwiseClone();
		}

		/// <summary>
		/// Short text added to the action's name when it is printed; empty when there is nothing
		/// to add.
		/// </summary>
		public virtual string GetDiagnosticString()
		{
			return string.Empty;
		}

		/// <summary>
		/// Writes the content; an override writes the base part first.
		/// </summary>
		protected virtual void Serialize(BinaryWriter writer)
		{
			writer.Write((byte) m_configuration);
		}

		/// <summary>
		/// Reads what Serialize writes, in the same order.
		/// </summary>
		protected virtual void Deserialize(BinaryReader reader)
		{
			m_configuration = (ActionConfigurations) reader.ReadByte();
		}
	}
}

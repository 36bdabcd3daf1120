/*
 * Holds the text of an action. It is written after the base group flags and read back in the same
 * order through the shared string formatter.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Actions.Contents
{
	/// <summary>
	/// Content of an action given by its text, such as a script or a print.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public class TextActionContent : ActionContent
	{
		private sealed class Formatter : FormatterBase<TextActionContent>
		{
		}

		private static readonly Formatter<string> ms_stringFormatter = Formatters.GetFormatter<string>();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_text;

		public string Text
		{
			[DebuggerStepThrough]
			get { return m_text; }
			set { m_text = value; }
		}

		public override string GetDiagnosticString()
		{
			// Unlike the base class, this can return null while no text has been set.
			return m_text;
		}

		protected override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			// The base part is written first, so Deserialize must read the flags byte before the
			// string.
			ms_stringFormatter.SerializeTo(m_text, writer);
		}

		protected override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			m_text = ms_stringFormatter.DeserializeFrom(reader);
		}
	}
}

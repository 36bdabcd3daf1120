using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Actions.Contents.Comment
{
	/// <summary>
	/// Content of a comment action: its text and the way it is written.
	/// </summary>
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public sealed class CommentActionContent : ActionContent
	{
		private sealed class Formatter : FormatterBase<CommentActionContent>
		{
		}

		private static readonly Formatter<string> ms_stringFormatter = Formatters.GetFormatter<string>();
		private static readonly Formatter<CommentTypes> ms_typeFormatter = Formatters.GetFormatter<CommentTypes>();
		private static readonly string[] ms_lineBreaks = { "\r\n", "\n", "\r" };

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_text;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private CommentTypes m_type;

		public string Text
		{
			[DebuggerStepThrough]
			get { return m_text; }
			set { m_text = value; }
		}

		public CommentTypes Type
		{
			[DebuggerStepThrough]
			get { return m_type; }
			set { m_type = value; }
		}

		public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(m_text); }
		}

		/// <summary>
		/// True when the text has more than one line.
		/// </summary>
		public bool IsMultiLine
		{
			get { return Lines.Length > 1; }
		}

		/// <summary>
		/// Lines of the text, split at "\r\n", "\n" or "\r"; none for an empty text.
		/// </summary>
		public string[] Lines
		{
			get
			{
				if (IsEmpty)
					return new string[0];

				return m_text.Split(ms_lineBreaks, StringSplitOptions.None);
			}
		}

		public override string GetDiagnosticString()
		{
			return m_text;
		}

		protected override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			ms_stringFormatter.SerializeTo(m_text, writer);
			ms_typeFormatter.SerializeTo(m_type, writer);
		}

		protected override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			m_text = ms_stringFormatter.DeserializeFrom(reader);
			m_type = ms_typeFormatter.DeserializeFrom(reader);
		}
	}
}

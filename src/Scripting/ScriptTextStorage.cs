/*
 * Keeps script text in a temporary file, written as UTF-16 little-endian with a 2-byte preamble
 * and with carriage returns stripped on append. Char offset n sits at byte n*2+2. Reads move the
 * shared stream position, so m_lastPosition and m_lastPositionChanged remember where writing
 * stopped. A line map built on first lookup turns offsets into line and column points.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Shared.Serialization;
using Quest.Shared.Utils;

namespace Quest.Schema.Common.Interfaces.Scripting
{
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public sealed class ScriptTextStorage
	{
		public sealed class Formatter : ClassFormatter<ScriptTextStorage>
		{
			protected override void SerializeNotNullTo(ScriptTextStorage value, BinaryWriter writer)
			{
				// Flushing first puts the preamble and all buffered chars in the file, so the
				// length prefix covers them.
				value.Flush();
				writer.Write(value.m_stream.Length);
				long position = value.m_stream.Position;
				value.m_stream.Position = 0L;
				StreamHelper.StreamToStreamAppend(value.m_stream, writer.BaseStream);
				value.m_stream.Position = position;
			}

			protected override ScriptTextStorage DeserializeNotNullFrom(BinaryReader reader)
			{
				ScriptTextStorage scriptTextStorage = new ScriptTextStorage(string.Empty);
				long len = reader.ReadInt64();
				// Copies exactly len bytes, preamble included, leaving later data in the reader
				// unread.
				StreamHelper.StreamToStreamAppend(reader.BaseStream, scriptTextStorage.m_stream, len);
				// A writer made past offset zero owes no preamble, so the copied one stays the only one.
				scriptTextStorage.m_writer = new StreamWriter(scriptTextStorage.m_stream, Encoding.Unicode);
				scriptTextStorage.m_lastPosition = scriptTextStorage.m_stream.Position;
				return scriptTextStorage;
			}
		}

		[field: NonSerialized]
		public event EventHandler Changed;

		/// <summary>
		/// Key is the 1-based line number, and the value is the line's char offset and length
		/// including its newline. It stays null until a lookup needs it.
		/// </summary>
		private SortedList<int, ScriptLocation> m_lineMap;

		private FileStream m_stream;

		private StreamWriter m_writer;

		private long m_lastPosition;

		private bool m_lastPositionChanged;

		public static ScriptTextStorage Create()
		{
			return new ScriptTextStorage();
		}

		public static ScriptTextStorage Create(string value)
		{
			return new ScriptTextStorage(value);
		}

		private static void FillMap(SortedList<int, ScriptLocation> map, IEnumerable<string> values)
		{
			foreach (string value in values)
			{
				FillMap(map, value);
			}
		}

		private static void FillMap(SortedList<int, ScriptLocation> map, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			if (map.Count == 0)
			{
				map.Add(1, new ScriptLocation(0, 0));
			}
			string[] lines = value.Split('\n');
			ScriptLocation last = map.Values[map.Count - 1];
			int key = map.Keys[map.Count - 1];
			int offset = last.Offset;
			int length = last.Length;
			map.RemoveAt(map.Count - 1);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				length += line.Length + ((i >= lines.Length - 1) ? 0 : 1);
				map.Add(key, new ScriptLocation(offset, length));
				key++;
				offset += length;
				length = 0;
			}
		}

		private void OnChanged()
		{
			if (this.Changed != null)
			{
				this.Changed(this, EventArgs.Empty);
			}
		}

		public ScriptTextStorage()
		{
			CreateStream();
		}

		public ScriptTextStorage(string value)
		{
			CreateStream();
			AppendString(value);
		}

		private ScriptTextStorage(ScriptTextStorage value)
		{
			CreateStream();
			AppendString(value.Value);
		}

		/// <summary>
		/// Closing the stream deletes the temporary file, and any exception is swallowed.
		/// </summary>
		~ScriptTextStorage()
		{
			try
			{
				if (m_stream != null)
				{
					m_stream.Close();
				}
			}
			catch
			{
			}
		}

		public int Length
		{
			get
			{
				// The file length is in bytes, and each UTF-16 char takes 2. The flushed file
				// starts with the 2-byte preamble, which is one char less.
				Flush();
				// Example: "ab" flushes to 6 bytes, giving 6/2 - 1 = 2.
				return (int)(m_stream.Length / 2) - 1;
			}
		}

		public string Value
		{
			get
			{
				Flush();
				m_stream.Position = 0L;
				// ReadToEnd leaves the position at the end of the data, so the next append needs
				// no restore.
				m_lastPositionChanged = false;
				StreamReader streamReader = new StreamReader(m_stream, m_writer.Encoding);
				return streamReader.ReadToEnd();
			}
			set
			{
				CreateStream();
				m_lineMap = null;
				if (!string.IsNullOrEmpty(value))
				{
					m_writer.Write(value);
					m_lastPosition = m_stream.Position;
				}
				OnChanged();
			}
		}

		public ScriptPoint GetPointByOffset(int offset)
		{
			if (m_lineMap == null)
			{
				m_lineMap = new SortedList<int, ScriptLocation>();
				FillMap(m_lineMap, SplitForFillMap());
			}

			foreach (KeyValuePair<int, ScriptLocation> item in m_lineMap)
			{
				if (item.Value.Offset <= offset && offset <= item.Value.EndOffset)
				{
					int line = item.Key;
					offset -= item.Value.Offset;
					string[] lines = GetPart(item.Value).Split('\n');
					for (int i = 0; i < lines.Length; i++)
					{
						int length = lines[i].Length + ((i == lines.Length - 1) ? 0 : 1);
						if (length > offset)
						{
							return new ScriptPoint(line, offset);
						}
						offset -= length;
						line++;
					}
				}
			}
			return ScriptPoint.Empty;
		}

		public void Append(string value)
		{
			if (m_lineMap != null)
			{
				// An existing map is extended here, and otherwise it is built from the whole file
				// on the next lookup. Carriage returns are stripped to match what AppendString
				// writes.
				FillMap(m_lineMap, value.Replace("\r", string.Empty));
			}
			AppendString(value);
		}

		public string GetPart(ScriptLocation location)
		{
			return GetPart(location.Offset, location.Length);
		}

		public string GetPart(int offset, int length)
		{
			Flush();
			// Only the first read after a write records the write end, so later reads don't
			// replace it with a read position.
			if (!m_lastPositionChanged)
			{
				m_lastPosition = m_stream.Position;
			}
			// Skips the 2-byte preamble, with 2 bytes per char, so offset 3 starts at byte 8.
			m_stream.Position = offset * 2 + 2;
			m_lastPositionChanged = true;
			byte[] bytes = new byte[length * 2];
			m_stream.Read(bytes, 0, length * 2);
			return m_writer.Encoding.GetString(bytes);
		}

		public void CopyToFile(string filePath)
		{
			CopyToFile(filePath, null);
		}

		public void CopyToFile(string filePath, TextEncoding encoding)
		{
			CopyToFile(filePath, TextEncodingExtensions.ToEncoding(encoding));
		}

		public void CopyToFile(string filePath, Encoding encoding)
		{
			Flush();
			using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read, 512, FileOptions.WriteThrough))
			using (StreamWriter streamWriter = new StreamWriter(stream, encoding ?? Encoding.Unicode))
			{
				m_stream.Position = 0L;
				char[] buffer = new char[4096];
				// The reader skips the stored byte order mark, so the target file holds at most
				// its own encoding's preamble.
				StreamReader streamReader = new StreamReader(m_stream, m_writer.Encoding);
				while (!streamReader.EndOfStream)
				{
					int count = streamReader.Read(buffer, 0, buffer.Length);
					streamWriter.Write(buffer, 0, count);
				}
			}
		}

		private IEnumerable<string> SplitForFillMap()
		{
			Flush();
			m_stream.Position = 0L;
			var buffer = new char[4096];
			var reader = new StreamReader(m_stream, m_writer.Encoding);
			while (!reader.EndOfStream)
			{
				int len = reader.Read(buffer, 0, buffer.Length);
				yield return new string(buffer, 0, len);
			}
		}

		private void AppendString(string value)
		{
			// Returns to the write end if a read moved the position.
			if (m_lastPositionChanged)
			{
				m_stream.Position = m_lastPosition;
				m_lastPositionChanged = false;
			}
			m_writer.Write(value.Replace("\r", string.Empty));
		}

		private void CreateStream()
		{
			if (m_stream != null)
			{
				m_stream.Close();
			}
			// DeleteOnClose removes the file when the stream closes, and the previous stream is
			// closed first.
			m_stream = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, 512, FileOptions.DeleteOnClose | FileOptions.RandomAccess);
			m_writer = new StreamWriter(m_stream, Encoding.Unicode);
			m_lastPosition = 0L;
			m_lastPositionChanged = false;
		}

		private void Flush()
		{
			m_writer.Flush();
			m_stream.Flush();
		}

		public ScriptTextStorage Clone()
		{
			return new ScriptTextStorage(this);
		}
	}
}

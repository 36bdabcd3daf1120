using System;
using System.IO;

namespace Quest.Shared.Utils
{
	/// <summary>
	/// Stream copying helpers.
	/// </summary>
	public static class StreamHelper
	{
		const int BufferSize = 81920;

		/// <summary>
		/// Appends to <paramref name="destination"/> everything from the current position of
		/// <paramref name="source"/> to its end.
		/// </summary>
		public static void StreamToStreamAppend(Stream source, Stream destination)
		{
			source.CopyTo(destination, BufferSize);
		}

		/// <summary>
		/// Appends to <paramref name="destination"/> exactly <paramref name="length"/> bytes read
		/// from the current position of <paramref name="source"/>.
		/// </summary>
		/// <exception cref="EndOfStreamException">The source ends before length bytes.</exception>
		public static void StreamToStreamAppend(Stream source, Stream destination, long length)
		{
			byte[] buffer = new byte[(int)Math.Min(BufferSize, Math.Max(length, 1))];
			while (length > 0)
			{
				int read = source.Read(buffer, 0, (int)Math.Min(buffer.Length, length));
				if (read == 0)
					throw new EndOfStreamException();
				destination.Write(buffer, 0, read);
				length -= read;
			}
		}
	}
}

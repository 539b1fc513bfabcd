using System.IO;

namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// Writes a font file to a stream: Position is the position reached, Write writes bytes
	/// and PadToFourBytes pads with zeros to the next four-byte boundary, where every table of
	/// a font starts.
	/// </summary>
	internal class FontWriter
	{
		private readonly Stream stream;

		internal FontWriter(Stream stream)
		{
			this.stream = stream;
		}

		internal int Position;

		internal void Write(byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
			Position += bytes.Length;
		}

		internal void PadToFourBytes()
		{
			while ((Position & 3) != 0)
			{
				stream.WriteByte(0);
				Position++;
			}
		}
	}
}

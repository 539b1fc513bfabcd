using System.IO;

namespace GrapeCity.Documents.Text
{
	/// <summary>
	/// Writes a font file to a stream: l_ is the position reached, t writes bytes and g pads
	/// with zeros to the next four-byte boundary, where every table of a font starts.
	/// </summary>
	internal class FontWriter
	{
		private readonly Stream stream;

		internal FontWriter(Stream stream)
		{
			this.stream = stream;
		}

		internal int l_;

		internal void t(byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
			l_ += bytes.Length;
		}

		internal void g()
		{
			while ((l_ & 3) != 0)
			{
				stream.WriteByte(0);
				l_++;
			}
		}
	}
}

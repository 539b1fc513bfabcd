using System.IO;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Encoded image bytes, as a signature stamp carries them.
	/// </summary>
	public sealed class Image
	{
		private Image(byte[] data)
		{
			Data = data;
		}

		public byte[] Data { get; }

		/// <summary>
		/// Reads the image bytes from the stream's position on; the stream is left open unless ownStream.
		/// </summary>
		public static Image FromStream(Stream stream, bool ownStream, int frameIndex)
		{
			var buffer = new MemoryStream();
			stream.CopyTo(buffer);
			if (ownStream)
				stream.Dispose();
			return new Image(buffer.ToArray());
		}
	}
}

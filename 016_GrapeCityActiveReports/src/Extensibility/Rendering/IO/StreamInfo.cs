using System;
using System.IO;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.IO
{
	/// <summary>
	/// Describes one stream that a <see cref="StreamProvider"/> hands to a renderer: its name, its MIME type
	/// and how to open it.
	/// </summary>
	public abstract class StreamInfo
	{
		/// <summary>
		/// Initializes a new instance of <see cref="StreamInfo"/>.
		/// </summary>
		/// <param name="uri">The name of the stream.</param>
		/// <param name="mimeType">MIME type that matches the contents of the stream.</param>
		protected StreamInfo(Uri uri, string mimeType)
		{
			Uri = uri;
			MimeType = mimeType;
		}

		/// <summary>
		/// Gets the name of the stream.
		/// </summary>
		public Uri Uri { get; }

		/// <summary>
		/// Gets the MIME type of the contents of the stream.
		/// </summary>
		public string MimeType { get; }

		/// <summary>
		/// Opens the stream to write or read its contents.
		/// </summary>
		public abstract Stream OpenStream();
	}
}

/*
 * Gathers everything a renderer writes into one MHT (MIME multipart) document instead of separate
 * outputs. Each stream handed out buffers into a MemoryStream wrapped in a MimeBodyPart when
 * opened; WriteTo puts the primary part first, appends secondary parts in creation order and
 * serializes the document. Finish obtains the target stream from another provider and runs WriteTo
 * into it. Images are named with "cid:" and base64-encoded, other types quoted-printable. The
 * primary stream must be created and opened before WriteTo, since its part is read then.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using GrapeCity.ActiveReports.Internal;
using GrapeCity.ActiveReports.ReportsCore;
using AssemblyResources = GrapeCity.ActiveReports.ReportsCore.AssemblyResources;

namespace GrapeCity.ActiveReports.Rendering.IO.Mht
{
	public sealed class MhtStreamProvider : StreamProvider
	{
		private readonly System.Uri _primaryUri;
		private readonly MimeMultipartDocument _mimeMultipartDocument;
		private readonly HashSet<string> _secondaryStreamsCache;
		private readonly List<StreamInfo> _secondaryStreams;
		private StreamInfo _primaryStream;

		public MhtStreamProvider(string outputFileNamePrefix)
		{
			_primaryUri = new Uri(outputFileNamePrefix ?? "http://tempuri.org", UriKind.RelativeOrAbsolute);
			if(outputFileNamePrefix==null)
				outputFileNamePrefix = string.Empty;
			_mimeMultipartDocument = new MimeMultipartDocument(
				outputFileNamePrefix,
				string.Format(CultureInfo.CurrentCulture, AssemblyResources.CommonResources.CreatedBy, ProductInfo.Copyright));
			_secondaryStreams = new List<StreamInfo>();
			_secondaryStreamsCache = new HashSet<string>();
		}


		#region Methods
		public override StreamInfo CreatePrimaryStream(string mimeType, string suggestedFileExtension)
		{
			if (_primaryStream != null)
			{
				throw new InvalidOperationException("primary stream already created.");
			}

			// No relative name is passed, so the primary part always gets a freshly generated
			// content ID.
			MhtStreamInfo primaryStream = new MhtStreamInfo(GetFileInfo(null, mimeType, suggestedFileExtension), _primaryUri, mimeType);
			_primaryStream = primaryStream;
			return primaryStream;
		}

		/// <summary>
		/// Repeated names get "_0", "_1", ... appended to the name without its extension until
		/// unused: a second image "img.png" becomes "cid:img_0".
		/// </summary>
		public override StreamInfo CreateSecondaryStream(string relativeName, string mimeType, string suggestedFileExtension)
		{
			string finalFileInfo = GetFileInfo(relativeName, mimeType, suggestedFileExtension);

			int serial = 0;
			while (_secondaryStreamsCache.Contains(finalFileInfo))
			{
				finalFileInfo = GetFileInfo(Path.GetFileNameWithoutExtension(relativeName) + "_" + serial++, mimeType, suggestedFileExtension);
			}
			_secondaryStreamsCache.Add(finalFileInfo);

			// The URI keeps the "cid:" prefix for images, the form a reference to a part's content
			// ID takes, while MhtStreamInfo strips it from the part's own ID.
			Uri uri = new Uri(finalFileInfo, UriKind.RelativeOrAbsolute);
			MhtStreamInfo rval = new MhtStreamInfo(finalFileInfo, uri, mimeType);
			_secondaryStreams.Add(rval);
			return rval;
		}
		/// <summary>
		/// Creates a primary stream on the given provider (by default message/rfc822 with extension
		/// mht), writes the whole document into it, then flushes and closes the writer, which also
		/// closes that stream. On failure the target provider's streams are cleaned up and the
		/// exception rethrown; nulling streamWriter keeps the finally block from touching it.
		/// </summary>
		public void Finish(StreamProvider streamProvider, string mimeType = "message/rfc822", string fileExtension = "mht")
		{
			//primary render stream must exist
			streamProvider.CreatePrimaryStream(mimeType, fileExtension);
			StreamWriter streamWriter = null;
			try
			{
				var outStream = streamProvider.GetPrimaryStream().OpenStream();
				streamWriter = WriteTo(outStream);
			}
			catch
			{
				streamProvider.CleanUpOnError();
				streamWriter = null;
				throw;
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Flush();
					streamWriter.Close();
				}
			}
		}
		#region WriteTo

		/// <summary>
		/// Call at most once: every call inserts the primary part and appends the secondary parts
		/// to the document's list again. The returned writer is not flushed; the caller must flush
		/// or close it.
		/// </summary>
		public StreamWriter WriteTo(Stream stream)
		{
			StreamWriter writer = new StreamWriter(stream);
			IList<MimeBodyPart> parts = _mimeMultipartDocument.Parts;
			parts.Insert(0, ((MhtStreamInfo)_primaryStream).Part);
			foreach (StreamInfo secondary in _secondaryStreams)
			{
				if (secondary == null)
				{
					continue;
				}
				_mimeMultipartDocument.Parts.Add(((MhtStreamInfo)secondary).Part);
			}
			_mimeMultipartDocument.WriteTo(writer);
			return writer;
		}

		#endregion

		/// <summary>
		/// Appends the extension to a 32-hex-digit GUID in "N" format, adding the dot when missing,
		/// so "png" and ".png" both give "&lt;guid&gt;.png".
		/// </summary>
		private static string GenContentID(string postFix)
		{
			var cid = Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture);
			return postFix.StartsWith(".") ? cid + postFix : cid + "." + postFix;
		}

		/// <summary>
		/// Image MIME types get a "cid:" prefix; a null or empty relative name is replaced by a
		/// generated content ID carrying the suggested extension.
		/// </summary>
		private static string GetFileInfo(string relativeName, string mimeType, string suggestedFileExtension)
		{
			string finalFileInfo = mimeType.StartsWith("image") ? "cid:" : string.Empty;
			finalFileInfo += string.IsNullOrEmpty(relativeName) ? GenContentID(suggestedFileExtension) : relativeName;
			return finalFileInfo;
		}

		public override StreamInfo GetPrimaryStream()
		{
			return _primaryStream;
		}

		public override StreamInfo[] GetSecondaryStreams()
		{
			return _secondaryStreams.ToArray();
		}
		#endregion

		#region Nested Classes
		/// <summary>
		/// Text and every other non-image type use quoted-printable; images use base64 and drop the
		/// "cid:" prefix from their content ID.
		/// </summary>
		private sealed class MhtStreamInfo : StreamInfo
		{
			private readonly string _contentType = string.Empty;
			private readonly string _transferEncoding = string.Empty;
			private readonly string _contentID = string.Empty;

			private Stream _content;

			public MhtStreamInfo(string cidName, Uri uri, string mimeType)
				: base(uri, mimeType)
			{
				_contentType = mimeType;
				if (mimeType.StartsWith("text/"))
				{
					_transferEncoding = "quoted-printable";
				}
				else if (mimeType.StartsWith("image"))
				{
					_transferEncoding = "base64";
					if (cidName.StartsWith("cid:"))
					{
						cidName = cidName.Substring(4);
					}
				}
				else
				{
					_transferEncoding = "quoted-printable";
				}
				_contentID = cidName;
			}

			/// <summary>
			/// Each call starts a new MemoryStream and part, discarding earlier content; Part stays
			/// null until this runs.
			/// </summary>
			public override Stream OpenStream()
			{
				_content = new MemoryStream();
				_part = new MimeBodyPart(_contentType,
					_transferEncoding,
					_contentID,
					_content);
				return _content;
			}
			private MimeBodyPart _part;
			public MimeBodyPart Part => _part;
		}
		#endregion
	}
}

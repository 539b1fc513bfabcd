using System;
using System.Collections.Generic;
using System.IO;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;

namespace GrapeCity.ActiveReports.Rendering.IO
{
    #region MemoryStreamProvider

    /// <summary>
    /// Provides StreamInfo objects that resolve to memory streams.
    /// </summary>
    public class MemoryStreamProvider : StreamProvider
    {
        #region Fields

        private MemoryStreamInfo _primaryStream;

        /// <summary>
        /// Incremented on each created stream so that names from one provider instance differ.
        /// </summary>
        private int _streamCounter;

        private readonly List<MemoryStreamInfo> _secondaryStreams = new List<MemoryStreamInfo>();

        #endregion Fields

        #region Properties

        protected virtual string StreamBaseName => "Memory";

        #endregion Properties

        #region Methods

		/// <summary>
		/// Creates a hierarchical root stream.
		/// </summary>
		/// <param name="mimeType">MIME type that will match the contents of the stream.</param>
        /// <param name="suggestedFileExtension">File extension used for the name of the stream.</param>
        /// <returns>A StreamInfo instance.</returns>
        public override StreamInfo CreatePrimaryStream(string mimeType, string suggestedFileExtension)
        {
            // Each call replaces the previous primary stream without any check.
            _primaryStream = new MemoryStreamInfo(GetStreamUri(suggestedFileExtension), mimeType);
            return _primaryStream;
        }

        /// <summary>
        /// Creates a hierarchical secondary stream.
        /// </summary>
        /// <param name="relativeName">Name of the stream relative to the base stream. Used for providing names
        /// for sub streams (subreports, images in reports)</param>
		/// <param name="mimeType">MIME type that will match the contents of the stream.</param>
        /// <param name="suggestedFileExtension">File extension used for the name of the stream.</param>
        /// <returns>A StreamInfo instance.</returns>
        public override StreamInfo CreateSecondaryStream(
            string relativeName,
            string mimeType,
            string suggestedFileExtension
        )
        {
            // The relative name is not used; the name comes only from the counter and the
            // extension.
            var submm = new MemoryStreamInfo(GetStreamUri(suggestedFileExtension), mimeType);
            _secondaryStreams.Add(submm);
            return submm;
        }

        /// <summary>
        /// Gets the primary stream that was previously created through <see cref="CreatePrimaryStream"/>.
        /// </summary>
        /// <returns>A StreamInfo instance if the stream exists, otherwise null.</returns>
        public override StreamInfo GetPrimaryStream()
        {
            return _primaryStream;
        }

        /// <summary>
        /// Gets an enumerable list of secondary streams.
        /// </summary>
        /// <returns>An array of StreamInfo.</returns>
        public override StreamInfo[] GetSecondaryStreams()
        {
            StreamInfo[] rval = _secondaryStreams.ToArray();
            return rval;
        }

        // Protected Methods

        protected virtual Uri GetStreamUri(string extension)
        {
            int hashCode = GetHashCode();
            // The name is the instance hash code plus a counter, for example "Memory" + "12345_0"
            // + ".png" gives "Memory12345_0.png".
            string fileName = hashCode + "_" + _streamCounter++;
            // A null extension throws here.
            if (!extension.StartsWith("."))
            {
                extension = "." + extension;
            }
            fileName += extension;
            return new Uri(StreamBaseName + fileName, UriKind.Relative);
        }
        #endregion Methods

        #region Nested Classes

        private sealed class MemoryStreamInfo : StreamInfo
        {
            private TrackingMemoryStream _stream;

            public MemoryStreamInfo(Uri uri, string mimeType)
                : base(uri, mimeType)
            {
            }

            public override Stream OpenStream()
            {
                // The stream is created lazily, so the same stream is returned until it is closed.
                if (_stream == null)
                {
                    _stream = new TrackingMemoryStream();
                }
                // After a Close the data would be unreadable, so the bytes are copied into a new
                // writable stream and reopening keeps the written content.
                if (_stream.IsClosed)
                {
                    byte[] buffer = _stream.ToArray();
                    _stream = new TrackingMemoryStream();
                    _stream.Write(buffer, 0, buffer.Length);
                    _stream.Position = 0;
                }
                return _stream;
            }
        }

        /// <summary>
        /// A MemoryStream that records whether Close was called, since MemoryStream has no public
        /// closed flag.
        /// </summary>
        private sealed class TrackingMemoryStream : MemoryStream
        {
            private bool _isClosed;

            public TrackingMemoryStream()
            {
            }

            public TrackingMemoryStream(byte[] buffer, int index, int count, bool writeable, bool publiclyVisible)
                : base(buffer, index, count, writeable, publiclyVisible)
            {
            }

            public override void Close()
            {
                base.Close();
                // The flag is set after the base close has run.
                _isClosed = true;
            }

            public bool IsClosed => _isClosed;
        }
        #endregion Nested Classes
    }
    #endregion MemoryStreamProvider
}

/*
 * Builds a multipart/related MIME message that is itself a body part: its Headers carry
 * MIME-Version, From, Subject and Date, its content type names a boundary, and Parts holds the
 * child parts. Subject, From and Date live only as entries in the inherited Headers collection, so
 * setting one to null removes its header and a value adds or updates it. WriteTo emits the
 * headers, a preamble line, each part after a "--boundary" line, and a closing "--boundary--"
 * line. The boundary is created once and cached, so the content type and every separator use the
 * same string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.IO;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// This class represents an e-mail message according to MIME, RFC1521.
    /// </summary>
    internal class MimeMultipartDocument : MimeBodyPart
    {
        private string boundary;
        private readonly IList<MimeBodyPart> parts;

        /// <summary>
        /// The date text comes from ToLongDateString, so its format follows the current culture.
        /// </summary>
        public MimeMultipartDocument(string subject, string from)
            : this(subject, from, DateTime.Now.ToLongDateString())
        {
        }

        /// <summary>
        /// Each non-null value is appended to Headers in this order (From, Subject, Date, then
        /// MIME-Version), which is the order WriteTo prints them.
        /// </summary>
        public MimeMultipartDocument(string subject, string from, string date)
            : base(contentType: null, transferEncoding: null, contentID: null, body: new byte[0])
        {
            boundary = null;
            parts = new List<MimeBodyPart>();
            From = from;
            Subject = subject;
            Date = date;

            Headers.Add(new MimeHeader("MIME-Version", "1.0"));
            StringBuilder sb = new StringBuilder();
            // The boundary parameter is quoted and folded onto a continuation line (CRLF plus
            // tab); reading Boundary here generates and caches it.
            sb.Append("multipart/related;");
            sb.Append("\r\n\tboundary=\"");
            sb.Append(Boundary);
            sb.Append('"');
            ContentType = sb.ToString();
        }
        /// <summary>
        /// Lookup goes through the collection's case-insensitive name indexer, so a header named
        /// "date" counts as this one; the getter returns null when there is none.
        /// </summary>
        internal string Date
        {
            get
            {
                MimeHeader header = Headers[DateKey];
                if (header == null) { return null; }
                return header.Value;
            }
            set
            {
                MimeHeader header = Headers[DateKey];
                if (value == null)
                {
                    if (header != null) { Headers.Remove(header); }
                    return;
                }
                if (header == null)
                {
                    Headers.Add(new MimeHeader(DateKey, value));
                    return;
                }
                header.Value = value;
            }
        }

        internal string From
        {
            get
            {
                MimeHeader header = Headers[FromKey];
                if (header == null) { return null; }
                return header.Value;
            }
            set
            {
                MimeHeader header = Headers[FromKey];
                if (value == null)
                {
                    if (header != null) { Headers.Remove(header); }
                    return;
                }
                if (header == null)
                {
                    Headers.Add(new MimeHeader(FromKey, value));
                    return;
                }
                header.Value = value;
            }
        }

        public virtual IList<MimeBodyPart> Parts => parts;

        internal string Subject
        {
            get
            {
                MimeHeader header = Headers[SubjectKey];
                if (header == null) { return null; }
                return header.Value;
            }
            set
            {
                MimeHeader header = Headers[SubjectKey];
                if (value == null)
                {
                    if (header != null) { Headers.Remove(header); }
                    return;
                }
                if (header == null)
                {
                    Headers.Add(new MimeHeader(SubjectKey, value));
                    return;
                }
                header.Value = value;
            }
        }

        /// <summary>
        /// Generates the boundary on first read and returns the same cached string on every later
        /// read.
        /// </summary>
        private string Boundary => boundary ?? (boundary = CreateNewBoundary());

        /// <summary>
        /// Joins four random numbers, giving e.g. "----=_NextPart_042_0815_1A2B3C4D.0000FFEE": D3
        /// and D4 zero-pad to three and four digits, X8 gives eight uppercase hex digits.
        /// </summary>
        private static string CreateNewBoundary()
        {
            Random rnd = new Random();
            StringBuilder sb = new StringBuilder(256);
            sb.Append("----=_NextPart");
            sb.AppendFormat(CultureInfo.InvariantCulture, "_{0:D3}", rnd.Next(0, 999));
            sb.AppendFormat(CultureInfo.InvariantCulture, "_{0:D4}", rnd.Next(0, 9999));
            sb.AppendFormat(CultureInfo.InvariantCulture, "_{0:X8}", rnd.Next(0, Int32.MaxValue));
            sb.AppendFormat(CultureInfo.InvariantCulture, ".{0:X8}", rnd.Next(0, Int32.MaxValue));
            return sb.ToString();
        }

        /// <summary>
        /// Uses ASCII with CRLF line endings, as MIME lines require; the writer is flushed but not
        /// closed, so targetStream stays open for the caller.
        /// </summary>
        public virtual void WriteTo(Stream targetStream)
        {
            StreamWriter writer = new StreamWriter(targetStream, Encoding.ASCII);
            writer.NewLine = "\r\n";
            WriteTo(writer);
            writer.Flush();
        }

        /// <summary>
        /// A blank line ends the headers; each part follows a "--" plus boundary line and gets an
        /// extra CRLF after it. With no parts, only headers, preamble and the closing delimiter are
        /// written.
        /// </summary>
        public override void WriteTo(TextWriter writer)
        {
            foreach (MimeHeader header in Headers)
            {
                writer.Write(header.ToString());
            }
            writer.WriteLine();
            writer.WriteLine("This is a multi-part message in MIME format.");
            writer.WriteLine();
            foreach (MimeBodyPart part in Parts)
            {
                const string separator = "--";
                writer.WriteLine(separator + Boundary);
                part.WriteTo(writer);
                writer.WriteLine();
            }
            writer.WriteLine("--" + Boundary + "--");
        }

        #region Common names - CONST
        private const string SubjectKey = "Subject";
        private const string FromKey = "From";
        private const string DateKey = "Date";
        #endregion
    }
}

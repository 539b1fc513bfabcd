/*
 * Holds one MIME body part, made of a header collection and a body stream, and writes it out as
 * text. The ContentType, TransferEncoding and ContentID properties read and write their headers in
 * the collection, adding a header when it is missing. WriteTo emits every header, then a blank
 * line, then the body encoded by the transfer-encoding header as quoted-printable, base64 lines or
 * plain text.
 */
namespace GrapeCity.ActiveReports.Internal
{
    // For mime encoding/decoding, see: 
    // http://ietf.org/rfc/rfc2045.txt
    // and: 
    // http://ietf.org/rfc/rfc2046.txt

    internal class MimeBodyPart
    {
        private MimeHeaderCollection headers;
        private System.IO.Stream body;

        private const string ContentTypeKey = "Content-Type";
        private const string ContentTransferEncodingKey = "Content-Transfer-Encoding";
        private const string ContentIDKey = "Content-ID";


        /// <summary>
        /// The byte-array form wraps the array in a writable MemoryStream with a visible buffer, so
        /// WriteTo can later read it with ToArray. A null array throws here on body.Length.
        /// </summary>
        public MimeBodyPart(string contentType, string transferEncoding, string contentID, byte[] body)
            : this(contentType, transferEncoding, contentID,
                new System.IO.MemoryStream(body, 0, body.Length, true, true))
        {
        }

        public MimeBodyPart(string contentType, string transferEncoding, string contentID,
            System.IO.Stream body)
        {
            headers = new MimeHeaderCollection();
            ContentType = contentType;
            TransferEncoding = transferEncoding;
            ContentID = contentID;
            this.body = body;
        }

        #region Public Properties ...

        internal string ContentType
        {
            get 
            {
                // A missing header reads as an empty string, so callers can compare the result
                // without a null check.
                MimeHeader h = headers[ContentTypeKey];
                if (h == null)
                    return "";
                else
                    return h.Value;
            }
            set 
            {
                MimeHeader h = headers[ContentTypeKey];
                if (h == null)
                    headers.Add(new MimeHeader(ContentTypeKey, value));
                else
                    h.Value = value;
            }
        } // ContentType

        internal virtual string TransferEncoding 
        {
            get 
            {
                MimeHeader h = headers[ContentTransferEncodingKey];
                if (h == null)
                    return "";
                else
                    return h.Value;
            }
            set 
            {
                MimeHeader h = headers[ContentTransferEncodingKey];
                if (h == null)
                    headers.Add(new MimeHeader(ContentTransferEncodingKey, value));
                else
                    h.Value = value;
            }
        } // TransferEncoding

        internal virtual string ContentID 
        { 
            get 
            { 
                MimeHeader h = headers[ContentIDKey];
                if (h == null)
                    return null;
                else
                    return h.Value;
            }
            set 
            {
                // Unlike the other two headers, setting ContentID to null removes the header
                // instead of storing a null value. A missing ContentID reads as null, not as an
                // empty string.
                if (value == null)
                {
                    MimeHeader h = headers[ContentIDKey];
                    if (h != null)
                        headers.Remove(h);
                    return;
                }
                MimeHeader hd = headers[ContentIDKey];
                if (hd == null)
                    headers.Add(new MimeHeader(ContentIDKey, value));
                else
                    hd.Value = value;
            }
        } // ContentID

        internal MimeHeaderCollection Headers { get { return headers; } }
        internal System.IO.Stream Body 
        {
            get { return body; }
            set { body = value; }
        }

        #endregion

        #region Public Methods ...

        public virtual void WriteTo(System.IO.TextWriter writer)
        {
            foreach (MimeHeader h in Headers)
                writer.Write(h.ToString());
            writer.WriteLine();

            byte[] bits;

            // The cast means WriteTo works only when Body is a MemoryStream; any other stream
            // makes the cast throw. ToArray copies only the bytes up to the stream length.
            bits = ((System.IO.MemoryStream)body).ToArray();
            // Encoding names are matched case-insensitively, so "Base64" and "BASE64" both select
            // base64.
            if (string.Compare(TransferEncoding, "quoted-printable", true) == 0)
            {
                QuotedPrintableEncoder.Encode(writer, bits);
            }
            else if (string.Compare(TransferEncoding, "base64", true) == 0)
            {
                // The character count is the byte count times four thirds, rounded up to a
                // multiple of four. For 100 bytes, 133.33 truncates to 133 and is padded to 136.
                int bitCount = (int)(bits.Length * 4.0 / 3.0);
                if ((bitCount % 4) > 0)
                    bitCount += 4 - (bitCount % 4);

                char[] bodyChars = new char[bitCount];
                System.Convert.ToBase64CharArray(bits, 0, bits.Length, bodyChars, 0);

                int written = 0;
                int length = 76;

                // Output is split into lines of at most 76 characters, so the 136 characters above
                // become lines of 76 and 60.
                while (written < bitCount)
                {
                    length = System.Math.Min(length, bitCount - written);

                    writer.WriteLine(bodyChars, written, length);
                    written += length;
                }
            }
            else
            {
                // Any other encoding writes the bytes decoded as text in the writer's own
                // encoding.
                writer.Write(writer.Encoding.GetString(bits, 0, bits.Length));
            }
        }

        #endregion
    } // MimeBodyPart
}

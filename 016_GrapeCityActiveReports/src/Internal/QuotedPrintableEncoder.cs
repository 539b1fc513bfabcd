/*
 * Writes bytes to a text writer as quoted-printable text. Each line is kept to at most 75
 * characters plus the = of a soft line break. An empty array writes nothing and a null array
 * throws.
 */
namespace GrapeCity.ActiveReports.Internal
{
    internal class QuotedPrintableEncoder
    {
        static private readonly char[] UpperCaseHexDigit =
			new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
					'A', 'B', 'C', 'D', 'E', 'F'};

        /// <summary>
        /// Encode a quoted-printable string
        /// Quoted-printable as specified in:
        /// http://ietf.org/rfc/rfc2045.txt
        /// </summary>
        public static void Encode(System.IO.TextWriter writer, byte[] sourceBytes)
        {
            if (sourceBytes == null)
                throw new System.ArgumentNullException("sourceBytes");

            if (sourceBytes.Length == 0)
                return;

            char[] encoded = new char[3];

            int lineCount = 0;
            int sourceLength = sourceBytes.Length;
            for (int sourceIndex = 0; sourceIndex < sourceLength; sourceIndex++)
            {

                byte thisByte = sourceBytes[sourceIndex];

                // A line already holding 75 characters gets a soft line break before the next byte
                // is written.
                if (lineCount == 75)
                {
                    writer.Write("=\r\n");
                    lineCount = 0;
                }

                // Printable ASCII from 33 to 126 passes through as is, except 61, the = sign,
                // which must be escaped.
                if ((thisByte > 32 && thisByte < 61) || (thisByte > 61 && thisByte < 127))
                {
                    writer.Write((char)thisByte);
                    lineCount++;
                    continue;
                }


                // A CR LF pair is copied as a real line break and both bytes are consumed. A lone
                // CR or LF falls through and is escaped.
                if (thisByte == 13 && sourceIndex < sourceLength - 1 && sourceBytes[sourceIndex + 1] == 10)
                {
                    writer.Write("\r\n");
                    lineCount = 0;
                    sourceIndex++;
                    continue;
                }

                if (thisByte == 9 || thisByte == 32)
                {

                    // if a tab or space is at the end of the line then it needs to be qp encoded
                    bool endOfLine = false;
                    // A tab or space followed by CR LF is escaped so that no whitespace is left at
                    // the end of a line. Otherwise it is written literally.
                    if (sourceIndex < sourceLength - 2 && sourceBytes[sourceIndex + 1] == 13 &&
                        sourceBytes[sourceIndex + 2] == 10)
                    {
                        endOfLine = true;
                    }

                    if (lineCount < 75 && !endOfLine)
                    {
                        writer.Write((char)thisByte);
                        lineCount++;
                        continue;
                    }
                }

                // A three-character escape such as =3D for the = sign needs room. A soft break
                // therefore comes first once the line holds more than 72 characters, so the escape
                // ends at column 75 at most.
                if (lineCount > 72)
                {
                    writer.Write("=\r\n");
                    lineCount = 0;
                }

                encoded[0] = '=';
                encoded[1] = UpperCaseHexDigit[(thisByte >> 4) & 0x0f];
                encoded[2] = UpperCaseHexDigit[thisByte & 0x0f];
                lineCount += 3;

                writer.Write(encoded);
            }
        }
    } // Quoted Printable
}

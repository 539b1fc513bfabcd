/*
 * Immutable holder pairing an HTML output kind with a stream, both fixed at construction and
 * exposed read-only.
 */
using System.IO;

namespace GrapeCity.ActiveReports.Export.Html
{
	public class HtmlOutputInfoArgs
	{
        private readonly HtmlOutputKind outputKind;
        private readonly Stream outputStream;

		public HtmlOutputInfoArgs(HtmlOutputKind outputKind, Stream outputStream)
        {
            this.outputKind = outputKind;
            this.outputStream = outputStream;
		}

		public HtmlOutputKind OutputKind { get { return outputKind; } }
        public Stream OutputStream { get { return outputStream; } }
	}
}

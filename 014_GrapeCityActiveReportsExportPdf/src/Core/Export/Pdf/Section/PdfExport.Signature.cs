using System;
using System.IO;
using GrapeCity.ActiveReports.Export.Pdf.Section.Signing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Annotations;
using PdfSharp.Pdf.Signatures;

namespace GrapeCity.ActiveReports.Core.Export.Pdf.Section
{
	/// <summary>
	/// The digital signature of the written file: PDFsharp's signature handler signs the whole file when it is saved,
	/// with the certificate, digest algorithm, reason, location and contact of the settings (a detached PKCS#7
	/// signature), and draws the stamp of a visible signature. The time stamp server is handed to PDFsharp's signer,
	/// but its .NET Standard build (the one net48 loads) asks no server for a time stamp, so none is written.
	/// </summary>
	public sealed partial class PdfExport
	{
		private static void ApplySignature(PdfDocument document, Signature signature)
		{
			if (signature.Certificate == null)
				return;
			var stamp = signature.Stamp;
			var visible = stamp.VisibilityType != VisibilityType.Invisible && document.PageCount > 0;
			var pageIndex = visible ? Math.Min(Math.Max(stamp.PageIndex, 1), document.PageCount) - 1 : 0;
			var rectangle = new XRect();
			if (visible)
			{
				var bounds = stamp.Bounds;
				var pageHeight = document.Pages[pageIndex].Height.Point;
				rectangle = new XRect(bounds.Left * PointsPerInch, pageHeight - bounds.Bottom * PointsPerInch, bounds.Width * PointsPerInch, bounds.Height * PointsPerInch);
			}
			var options = new DigitalSignatureOptions
			{
				Reason = signature.Reason,
				Location = signature.Location,
				ContactInfo = signature.ContactInfo,
				AppName = document.Info.Creator,
				PageIndex = pageIndex,
				Rectangle = rectangle,
				AppearanceHandler = new StampAppearance(visible ? stamp : null)
			};
			var signer = new PdfSharpDefaultSigner(signature.Certificate, ToDigestType(signature.SignatureDigestAlgorithm), signature.TimeStamp.ServerUrl);
			DigitalSignatureHandler.ForDocument(document, signer, options);
		}

		private static PdfMessageDigestType ToDigestType(SignatureDigestAlgorithm algorithm)
		{
			switch (algorithm)
			{
				case SignatureDigestAlgorithm.SHA256: return PdfMessageDigestType.SHA256;
				case SignatureDigestAlgorithm.SHA384: return PdfMessageDigestType.SHA384;
				case SignatureDigestAlgorithm.SHA512: return PdfMessageDigestType.SHA512;
				default: return PdfMessageDigestType.SHA1;
			}
		}

		/// <summary>
		/// Draws the stamp of a visible signature (nothing for an invisible one): its image and its text lines in
		/// their rectangles (inches within the stamp; an empty rectangle takes the whole stamp).
		/// </summary>
		private sealed class StampAppearance : IAnnotationAppearanceHandler
		{
			private readonly SignatureStamp _stamp;

			public StampAppearance(SignatureStamp stamp)
			{
				_stamp = stamp;
			}

			public void DrawAppearance(XGraphics gfx, XRect rect)
			{
				if (_stamp == null)
					return;
				if (_stamp.ImageBytes != null && _stamp.VisibilityType != VisibilityType.Text)
				{
					using (var image = XImage.FromStream(new MemoryStream(_stamp.ImageBytes)))
						gfx.DrawImage(image, Area(_stamp.ImageRectangle, rect));
				}
				if (string.IsNullOrEmpty(_stamp.Text) || _stamp.VisibilityType == VisibilityType.Image)
					return;
				var font = _stamp.Font == null ? new XFont("Times New Roman", 11) : new XFont(_stamp.Font.Name, _stamp.Font.SizeInPoints, ToXFontStyle(_stamp.Font.Style));
				var brush = new XSolidBrush(XColor.FromArgb(_stamp.TextColor.ToArgb()));
				var area = Area(_stamp.TextRectangle, rect);
				var format = _stamp.TextAlignment == Alignment.Right ? XStringFormats.TopRight : XStringFormats.TopLeft;
				var top = area.Top;
				foreach (var line in _stamp.Text.Replace("\r", string.Empty).Split('\n'))
				{
					gfx.DrawString(line, font, brush, new XRect(area.Left, top, area.Width, font.GetHeight()), format);
					top += font.GetHeight();
				}
			}

			private static XRect Area(System.Drawing.RectangleF inches, XRect stamp) => inches.IsEmpty
				? new XRect(0, 0, stamp.Width, stamp.Height)
				: new XRect(inches.Left * PointsPerInch, inches.Top * PointsPerInch, inches.Width * PointsPerInch, inches.Height * PointsPerInch);
		}
	}
}

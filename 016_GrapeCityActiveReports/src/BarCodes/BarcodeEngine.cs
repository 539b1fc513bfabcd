// Stand-in for the barcode engine, which the library does not hold: it draws every barcode as Code 39 (digits,
// capital letters and "-. $/+%"; small letters are taken as capitals, other characters left out), encoded by the
// ZXing.Net package, bars over the caption, through the drawing device it is given.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Barcode;
using ZXing;
using ZXing.OneD;

namespace GrapeCity.ActiveReports.BarCodes
{
	internal static class BarcodeEngine
	{
		private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

		/// <summary>
		/// Draws the barcode of the text in the upright frame (twips): the bars fill its width above the caption.
		/// </summary>
		public static void Draw(IDrawingDevice device, string text, RectangleF frame)
		{
			var symbol = new string((text ?? string.Empty).ToUpperInvariant().Where(c => Alphabet.IndexOf(c) >= 0).ToArray());
			var captionHeight = string.IsNullOrEmpty(text) ? 0 : device.MeasureString(text).Height;
			var barHeight = frame.Height - captionHeight;
			// ZXing encodes no empty text: a barcode with nothing to encode draws no bars.
			var modules = symbol.Length > 0 ? new Code39Writer().encode(symbol, BarcodeFormat.CODE_39, 0, 1, new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } }) : null;
			var narrow = modules == null ? 0 : frame.Width / modules.Width;
			for (var start = 0; start < (modules?.Width ?? 0); start++)
			{
				if (!modules[start, 0])
					continue;
				var end = start;
				while (end + 1 < modules.Width && modules[end + 1, 0])
					end++;
				device.FillRectangle(new RectangleF(frame.X + start * narrow, frame.Y, (end - start + 1) * narrow, barHeight));
				start = end;
			}
			if (captionHeight > 0)
				device.DrawString(text, new RectangleF(frame.X, frame.Y + barHeight, frame.Width, captionHeight));
		}
	}
}

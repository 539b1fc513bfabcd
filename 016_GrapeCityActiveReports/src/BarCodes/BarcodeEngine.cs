// Stand-in for the barcode engine, which the library does not hold: it draws every barcode as Code 39 (digits,
// capital letters and "-. $/+%"; small letters are taken as capitals, other characters left out), bars over the
// caption, through the drawing device it is given.
using System.Drawing;
using System.Text;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Barcode;

namespace GrapeCity.ActiveReports.BarCodes
{
	internal static class BarcodeEngine
	{
		private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%*";

		/// <summary>The nine elements of each character of Alphabet, bar and space in turn; 1 is a wide one.</summary>
		private static readonly string[] Patterns =
		{
			"000110100", "100100001", "001100001", "101100000", "000110001", "100110000", "001110000", "000100101",
			"100100100", "001100100", "100001001", "001001001", "101001000", "000011001", "100011000", "001011000",
			"000001101", "100001100", "001001100", "000011100", "100000011", "001000011", "101000010", "000010011",
			"100010010", "001010010", "000000111", "100000110", "001000110", "000010110", "110000001", "011000001",
			"111000000", "010010001", "110010000", "011010000", "010000101", "110000100", "011000100", "010101000",
			"010100010", "010001010", "000101010", "010010100"
		};

		/// <summary>Narrow elements a character takes: six narrow, three wide of three each, one narrow gap.</summary>
		private const int ModulesPerCharacter = 16;

		/// <summary>
		/// Draws the barcode of the text in the upright frame (twips): the bars fill its width above the caption.
		/// </summary>
		public static void Draw(IDrawingDevice device, string text, RectangleF frame)
		{
			var symbol = new StringBuilder("*");
			foreach (var c in (text ?? string.Empty).ToUpperInvariant())
				if (c != '*' && Alphabet.IndexOf(c) >= 0)
					symbol.Append(c);
			symbol.Append('*');

			var captionHeight = string.IsNullOrEmpty(text) ? 0 : device.MeasureString(text).Height;
			var barHeight = frame.Height - captionHeight;
			var narrow = frame.Width / (symbol.Length * ModulesPerCharacter - 1);
			var x = frame.X;
			foreach (var c in symbol.ToString())
			{
				var pattern = Patterns[Alphabet.IndexOf(c)];
				for (var i = 0; i < pattern.Length; i++)
				{
					var width = pattern[i] == '1' ? narrow * 3 : narrow;
					if (i % 2 == 0)
						device.FillRectangle(new RectangleF(x, frame.Y, width, barHeight));
					x += width;
				}
				x += narrow;
			}
			if (captionHeight > 0)
				device.DrawString(text, new RectangleF(frame.X, frame.Y + barHeight, frame.Width, captionHeight));
		}
	}
}

/*
 * Supports text controls in two ways: it computes a horizontal condense factor that fits text into
 * a width, and it reads and writes four-sided padding. The binary form is four 32-bit integers in
 * left, top, right, bottom order for both reading and writing. The XML form uses one attribute per
 * side and omits zero sides.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text.Json;
using System.Xml;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Document.Drawing;
using GrapeCity.ActiveReports.Rdl.Engine;

using Font = GrapeCity.ActiveReports.Document.Drawing.Font;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// helper class for text layout and padding
	/// </summary>
	internal static class LayoutHelper
	{
		/// <summary>
		/// Calculates the horizontal scale that fits the text into the given width.
		/// </summary>
		/// <returns>Return 1 if no condensing is needed, otherwise the scale, not less than the minimum condense rate</returns>
		public static float CalcScaleX(ITextLayoutService textLayout, string text, Font font, float width, TextLayoutParams descriptor, int minCondenseRate)
		{
			// A rate of 100 allows no condensing, and empty text needs none.
			if (minCondenseRate == 100 || string.IsNullOrEmpty(text))
			{
				return 1;
			}
			// Trailing line breaks are removed so that they don't affect the measurement.
			text = text.TrimEnd('\n', '\r');
			var minValue = minCondenseRate / 100f;
			var minRate = 1.0f;
			// Laid out with unbounded width to get the text's unwrapped width.
			var sizeResult = textLayout.Layout(text, font, float.MaxValue, descriptor);
			var size = sizeResult.Size;
			var culcWidth = size.Width;
			if (culcWidth > width)
			{
				// The ratio is truncated to two decimals, then clamped to the minimum. For
				// example, width 90 against text 130 wide gives 0.6923, then 0.69; with
				// minCondenseRate 75 the result is 0.75.
				minRate = width / culcWidth;
				minRate = (int)(minRate * 100) / 100f;
				return (minRate < minValue) ? minValue : minRate;
			}
			return minRate;
		}

		public static void WritePaddingBinary(BinaryWriter binWriter, PaddingEx padding)
		{
			// Same order that ReadPadding(BinaryReader) reads.
			binWriter.Write(padding.Left);
			binWriter.Write(padding.Top);
			binWriter.Write(padding.Right);
			binWriter.Write(padding.Bottom);
		}

		public static void WritePaddingXml(XmlElement controlNode, PaddingEx padding)
		{
			// Empty padding writes nothing, and each zero side is skipped.
			if (padding != PaddingEx.Empty)
			{
				if (padding.Left != 0)
					PlatformHelper.WriteI4Attr(controlNode, "PaddingLeft", padding.Left);
				if (padding.Top != 0)
					PlatformHelper.WriteI4Attr(controlNode, "PaddingTop", padding.Top);
				if (padding.Right != 0)
					PlatformHelper.WriteI4Attr(controlNode, "PaddingRight", padding.Right);
				if (padding.Bottom != 0)
					PlatformHelper.WriteI4Attr(controlNode, "PaddingBottom", padding.Bottom);
			}
		}

		public static PaddingEx ReadPadding(BinaryReader binReader)
		{
			int l = binReader.ReadInt32();
			int t = binReader.ReadInt32();
			int r = binReader.ReadInt32();
			int b = binReader.ReadInt32();

			return new PaddingEx(l, t, r, b);
		}

		public static PaddingEx ReadPadding(XmlNode controlNode)
		{
			// Each side starts at 0, matching WritePaddingXml, which writes no attribute for a
			// zero side.
			int left = 0, right = 0, top = 0, bottom = 0;
			ReportAttributes.ReadInt32(controlNode, "PaddingLeft", ref left);
			ReportAttributes.ReadInt32(controlNode, "PaddingTop", ref top);
			ReportAttributes.ReadInt32(controlNode, "PaddingRight", ref right);
			ReportAttributes.ReadInt32(controlNode, "PaddingBottom", ref bottom);

			return new PaddingEx(left, top, right, bottom);
		}
	}
}

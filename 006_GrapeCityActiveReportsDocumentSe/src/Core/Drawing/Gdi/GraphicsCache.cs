using System;
using System.Drawing;

namespace GrapeCity.ActiveReports.Core.Document.Drawing.Gdi.Document
{
	/// <summary>
	/// A GDI+ surface that text is measured on, in points; it restores the surface's unit when disposed.
	/// </summary>
	public sealed class GraphicsCache : IDisposable
	{
		private readonly GraphicsUnit _unit;

		public GraphicsCache(Graphics graphics)
		{
			Graphics = graphics;
			_unit = graphics.PageUnit;
			graphics.PageUnit = GraphicsUnit.Point;
		}

		public Graphics Graphics { get; }

		/// <summary>
		/// Gets the width (points) of the text in the font, spaces at its ends included.
		/// </summary>
		public float MeasureWidth(string text, Font font)
		{
			if (text.Length == 0)
				return 0;
			using (var format = new StringFormat(StringFormat.GenericTypographic) { FormatFlags = StringFormatFlags.MeasureTrailingSpaces })
				return Graphics.MeasureString(text, font, PointF.Empty, format).Width;
		}

		public void Dispose() => Graphics.PageUnit = _unit;
	}
}

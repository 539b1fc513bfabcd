using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace GrapeCity.Documents.Svg
{
	/// <summary>
	/// An SVG document held as XML.
	/// </summary>
	public class GcSvgDocument : IDisposable
	{
		internal static readonly XNamespace Ns = "http://www.w3.org/2000/svg";

		private readonly XDocument document;

		internal GcSvgDocument(XDocument document)
		{
			this.document = document;
			RootSvg = new SvgSvgElement(document.Root);
		}

		public SvgSvgElement RootSvg { get; }

		public static GcSvgDocument FromStream(Stream stream) => new GcSvgDocument(XDocument.Load(stream));

		/// <summary>
		/// The drawing's place and size at origin in pixels of the given resolution: its width
		/// and height attributes, or the view box's size where they are missing or relative.
		/// </summary>
		public RectangleF Measure(PointF origin, float dpi)
		{
			var viewBox = RootSvg.ViewBox;
			float width = Length((string)document.Root.Attribute("width"), dpi) ?? viewBox?.Width ?? 0;
			float height = Length((string)document.Root.Attribute("height"), dpi) ?? viewBox?.Height ?? 0;
			return new RectangleF(origin.X, origin.Y, width, height);
		}

		/// <summary>
		/// A length attribute in pixels; null when missing or a percentage.
		/// </summary>
		private static float? Length(string text, float dpi)
		{
			if (string.IsNullOrWhiteSpace(text) || text.EndsWith("%"))
				return null;
			text = text.Trim();
			string[] units = { "px", "in", "pt", "pc", "cm", "mm" };
			float[] perInch = { 96, 1, 72, 6, 2.54f, 25.4f };
			for (int k = 0; k < units.Length; k++)
				if (text.EndsWith(units[k]))
				{
					float value = float.Parse(text.Substring(0, text.Length - 2), CultureInfo.InvariantCulture);
					return k == 0 ? value * dpi / 96 : value / perInch[k] * dpi;
				}
			return float.Parse(text, CultureInfo.InvariantCulture) * dpi / 96;
		}

		public void Save(Stream stream) => document.Save(stream);

		public void Save(StringBuilder builder)
		{
			using (var writer = new StringWriter(builder))
				document.Save(writer);
		}

		public void Dispose()
		{
		}
	}
}

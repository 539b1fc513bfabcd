/*
 * Reads and writes the viewBox and preserveAspectRatio attributes of the wrapped XML element as
 * typed values, parsing the attribute text again on every read; setting null removes the
 * attribute.
 */
using System.Globalization;
using System.Xml.Linq;

namespace GrapeCity.Documents.Svg
{
	/// <summary>
	/// The root svg element of a document; its properties read and write the attributes.
	/// </summary>
	public class SvgSvgElement
	{
		internal SvgSvgElement(XElement element)
		{
			Element = element;
		}

		internal XElement Element { get; }

		public SvgViewBox? ViewBox
		{
			get
			{
				// Spaces and commas both separate the numbers, so "0,0 100 50" gives four parts;
				// any other count, or a missing attribute, reads as null.
				var parts = ((string)Element.Attribute("viewBox"))?.Split(new[] { ' ', ',' }, System.StringSplitOptions.RemoveEmptyEntries);
				if (parts == null || parts.Length != 4)
					return null;
				var n = System.Array.ConvertAll(parts, p => float.Parse(p, CultureInfo.InvariantCulture));
				return new SvgViewBox(n[0], n[1], n[2], n[3]);
			}
			set => Element.SetAttributeValue("viewBox", value.HasValue
				? string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", value.Value.MinX, value.Value.MinY, value.Value.Width, value.Value.Height)
				: null);
		}

		public SvgPreserveAspectRatio? PreserveAspectRatio
		{
			// Only the exact text "none" maps to a value; any other text, or no attribute, reads
			// as null.
			get => (string)Element.Attribute("preserveAspectRatio") == "none" ? SvgPreserveAspectRatio.None : (SvgPreserveAspectRatio?)null;
			set => Element.SetAttributeValue("preserveAspectRatio", value?.Value);
		}
	}
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// A line style of the chart engine: color, weight in pixels and dash style; weight 0 or style None draws nothing.
	/// </summary>
	[TypeConverter(typeof(LineConverter))]
	public class Line
	{
		public Line()
			: this(Color.Black, 1)
		{
		}

		public Line(Color color)
			: this(color, 1)
		{
		}

		public Line(Color color, int weight)
		{
			Color = color;
			Weight = weight;
		}

		public Color Color { get; set; }

		public int Weight { get; set; }

		public LineStyle Style { get; set; } = LineStyle.Solid;

		/// <summary>Writes a line as "color; weight; style" (invariant) and reads it back, for saved charts.</summary>
		internal sealed class LineConverter : TypeConverter
		{
			private static readonly TypeConverter colors = TypeDescriptor.GetConverter(typeof(Color));

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				string text = value as string;
				if (text == null)
					return base.ConvertFrom(context, culture, value);
				string[] parts = text.Split(';');
				return new Line((Color)colors.ConvertFromInvariantString(parts[0].Trim()), int.Parse(parts[1], CultureInfo.InvariantCulture))
				{
					Style = (LineStyle)Enum.Parse(typeof(LineStyle), parts[2].Trim())
				};
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				Line line = value as Line;
				if (line != null && destinationType == typeof(string))
					return colors.ConvertToInvariantString(line.Color) + "; " + line.Weight.ToString(CultureInfo.InvariantCulture) + "; " + line.Style;
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}

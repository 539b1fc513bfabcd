using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace GrapeCity.ActiveReports.Chart.Graphics
{
	/// <summary>
	/// A fill style of the chart engine: a color, solid or as a gradient, fitted to the shape it
	/// fills.
	/// </summary>
	[TypeConverter(typeof(BackdropConverter))]
	public class Backdrop
	{
		public Backdrop()
			: this(Color.White)
		{
		}

		public Backdrop(Color color)
		{
			Color = color;
		}

		/// <summary>The color.</summary>
		internal Color Color;

		/// <summary>Solid or gradient.</summary>
		internal BackdropStyle Style = BackdropStyle.Solid;

		/// <summary>Set when the fill is fitted to a shape rather than to its area.</summary>
		internal bool FittedToShape;

		public BackdropGradient Gradient { get; set; }

		/// <summary>The rectangle the fill was last fitted to.</summary>
		internal RectangleF Bounds { get; private set; }

		public void FitToRectangle(RectangleF rectangle)
		{
			Bounds = rectangle;
		}

		/// <summary>Writes a backdrop as its color (invariant) and reads it back, for saved charts.</summary>
		internal sealed class BackdropConverter : TypeConverter
		{
			private static readonly TypeConverter colors = TypeDescriptor.GetConverter(typeof(Color));

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				string text = value as string;
				return text != null ? new Backdrop((Color)colors.ConvertFromInvariantString(text)) : base.ConvertFrom(context, culture, value);
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				Backdrop backdrop = value as Backdrop;
				if (backdrop != null && destinationType == typeof(string))
					return colors.ConvertToInvariantString(backdrop.Color);
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}

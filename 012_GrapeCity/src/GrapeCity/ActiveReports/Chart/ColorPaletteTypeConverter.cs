using System.ComponentModel;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Converts palette names; the hidden names (None, Iceburg) are not offered.
	/// </summary>
	public sealed class ColorPaletteTypeConverter : EnumConverter
	{
		public ColorPaletteTypeConverter()
			: base(typeof(ColorPalette))
		{
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			var values = new System.Collections.ArrayList();
			foreach (ColorPalette palette in base.GetStandardValues(context))
				if (palette != ColorPalette.None && palette != ColorPalette.Iceburg)
					values.Add(palette);
			return new StandardValuesCollection(values);
		}
	}
}

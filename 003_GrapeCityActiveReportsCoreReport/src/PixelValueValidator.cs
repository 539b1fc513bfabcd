/*
 * Accepts only pixel-type Dimension values that are not negative. A negative pixel value is
 * reported through ValidateBounds and replaced with a pixel option built from a constant. Any
 * other unit is reported with a different flag and rejected as null. A null input returns null.
 */
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	// Validate Size option that can be px only.
	internal class PixelValueValidator: ValidatorBase<Dimension>
	{
		public PixelValueValidator(global::System.Boolean strictMode = true) : base(strictMode) { } 
		public override Dimension validate(Dimension option, global::System.String path, object owner)
		{
			if(option == null)
			{
				return null;
			}
			if(option.type == GrapeCity.DataVisualization.Options.ValueOptionType.Pixel)
			{
				if(option.value >= ChartDataLoader.GetDoubleValue(0))
				{
					return option;
				}
				ValidateBounds(option, ChartDataLoader.GetIntValue(1) != 0, path, owner);
				// Negative pixels are replaced rather than dropped, so callers still get a usable
				// pixel value.
				return ValueOptionFactory._pixelValueOption(ChartDataLoader.GetDoubleValue(0));
			}
			ValidateBounds(option, ChartDataLoader.GetIntValue(0) != 0, path, owner);
			// A non-pixel unit is rejected outright, with no substitute value.
			return null;
		}
	}
}

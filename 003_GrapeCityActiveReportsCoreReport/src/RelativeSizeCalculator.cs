/*
 * Resolves a SizeOption's width and height, given as a fraction or in pixels, into a concrete size
 * relative to a rectangle. Derived coordinate-system layouts call it with the area being sized.
 */
using DimensionType = GrapeCity.DataVisualization.Options.ValueOptionType;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Base layout that resolves relative and absolute sizes.
	/// </summary>
	internal abstract class RelativeSizeCalculator : CoordinateSystemLayoutBase<AxisSize>
	{
		protected RelativeSizeCalculator()
		{
		}

		/// <summary>
		/// Measures the size specified by the option within the rectangle.
		/// </summary>
		protected ISize ComputeRelativeSize(IRectangle rect, SizeOption option)
		{
			// A null option gives null rather than a zero size.
			if (option == null)
				return null;

			// A dimension that is missing, non-positive or of another type stays 0.
			ISize labelSize = new RegionSize(0.0, 0.0);
			Dimension length = option.height;
			if (length != null)
			{
				if (length.type == DimensionType.Percent && length.value > 0.0)
				{
					// Percent values are fractions capped at 1. Example: 0.25 on a height of 400
					// gives 100, and 1.5 gives 400.
					double num = length.value > 1.0 ? 1.0 : length.value;
					labelSize.height = num * rect.height;
				}
				else if (length.type == DimensionType.Pixels && length.value > 0.0)
				{
					labelSize.height = MathHelper.Limit(rect.height, length.value);
				}
			}

			// Width follows the same rules as height, measured against rect.width.
			length = option.width;
			if (length != null)
			{
				if (length.type == DimensionType.Percent && length.value > 0.0)
				{
					double val = length.value > 1.0 ? 1.0 : length.value;
					labelSize.width = val * rect.width;
				}
				else if (length.type == DimensionType.Pixels && length.value > 0.0)
				{
					labelSize.width = MathHelper.Limit(rect.width, length.value);
				}
			}
			return labelSize;
		}
	}
}

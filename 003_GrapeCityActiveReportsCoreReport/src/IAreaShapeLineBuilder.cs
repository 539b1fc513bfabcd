/*
 * Declares a builder that turns an area piece, its line points and the base-line points before and
 * after it into a segments provider, with a matching delegate and a position reporting a negative
 * range.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IAreaShapeLineBuilder
	{
		ISegmentsProvider _buildAreaShapeSegmentedLine<TLocation>(IAreaPieceView area, List<TLocation> linePoints,
			IPoint preBaseLinePoint, IPoint nextBaseLinePoint)
			where TLocation : IPosition;
	}
	internal delegate T2 AreaSegmentBuilder<T0, T1, T2>(T0 ctx, List<T1> upper, List<T1> lower,
		IPoint prev, IPoint next);
	internal interface IPointWithRange : IPosition
	{
		/// <summary>
		/// 如果包含负值区间则返回 true; 否则false;
		/// </summary>
		bool _hasNegativeRange { get; }
	}
}

/*
 * A pie label view with a nullable angle and offset, a settable position, its rectangle, and a
 * vertical offset check that takes a flip flag.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IPieOffsetView : ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding
	{
		double? _getAngle();

		void _setPosition(double position);

		IRectangle _rectangle();

		double? _getOffset();

		void _setOffset(double? offset);

		bool _offsety(double value, bool flipped);
	}
}

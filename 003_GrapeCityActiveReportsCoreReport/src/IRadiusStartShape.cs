/*
 * Declares shape geometry with a box, a junction point, refresh, draw and two separate containment
 * tests. Two variants add a settable start and radius, or a settable angle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IRadiusStartShape : IShapeGeometry
	{
		double _getStart();

		void _setStart(double value);

		double _getRadius();

		void _setRadius(double value);
	}
	internal interface IAngleShape : IShapeGeometry
	{
		double _getAngle();

		void _setAngle(double value);
	}
	internal interface IShapeGeometry
	{
		IRectangle GetBox();
		IPoint _junction(IMatrix direction, PointAttachmentInfo location);
		void _refresh(IRenderSurface ctx);
		void _renderRefresh(IRenderSurface ctx);
		void Draw(IRenderSurface ctx);
		bool _containStroke(IPoint value);
		bool _contain(IPoint value);
	}
}

/*
 * Copies a pie data label into a new AnnotationLabelOptions. The copy keeps the source's
 * strict-mode setting when it has one, its base option, the common data-label fields, and the
 * donut-specific offset, position, angles, placement, shape and connecting line style.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class DonutDataLabelOptionCloneMaker : ICloneFactory<ILabelBase>
	{
		#region Copy methods
		public ILabelBase _cloneOf(ILabelBase source)
		{
			var result = new AnnotationLabelOptions(null, (source is IStrictModeOption) ? (source as IStrictModeOption)._strictMode : null);
			result._setOption(source.option());
			// The cast requires the source to be an IPieDataLabel. Any other ILabelBase throws
			// InvalidCastException here.
			CopyPieDataLabel((IPieDataLabel)source, result);
			return result;
		}

		private void CopyPieDataLabel(IPieDataLabel source, IPieDataLabel target)
		{
			DataLabelOptionCloneMaker._dataLabelOptionCloneMaker.Copy(source, target);
			target.offset = source.offset;
			target.position = source.position;
			target.angle = source.angle;
			target.placement = source.placement;
			target.relativeAngle = source.relativeAngle;
			target.shape = source.shape;
			// The style goes through the style clone maker instead of being assigned directly, and
			// a null style stays null.
			target.connectingLineStyle = source.connectingLineStyle != null ? (StyleOptionCloner._styleOptionCloneMaker._cloneOf(source.connectingLineStyle)) : null;
		}
		#endregion
		#region Singleton

		public DonutDataLabelOptionCloneMaker() { }

		public static readonly DonutDataLabelOptionCloneMaker _belroVanDonutFlippingDataLabelOptionCloneMarker = new DonutDataLabelOptionCloneMaker();
		#endregion

	}
}

/*
 * Places an error-bar attachment at the chart's join value rather than at the base point, and lets
 * it through filtering only when the overlay's calculator reports that it replaces the join.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal sealed class ErrorBarPoint : ErrorBarAttachment
	{
		public override bool _filter(IInterfaceQuery a)
		{
			// Unless the active calculator's _replaceJoin is true, the point is rejected outright;
			// otherwise the base filter decides.
			if (ChartView._errorBarOverlayView()._calculator()._replaceJoin())
			{
				return base._filter(a);
			}

			return false;
		}

		public ErrorBarPoint(ICartesianPointView pointView, IErrorBarAxisPointView axisPointView) : base(pointView, axisPointView)
		{
		}

		protected override IPoint GetAttachmentPoint()
		{
			var ret = base.GetAttachmentPoint();
			bool isY = ChartView._errorBarOverlayView()._isYRelated();
			IAxisView axis = ChartView._getAxisBy(isY);
			if (ret != null)
			{
				double? continuousValue = axis._scaleModel._value(ChartView._varibility().JoinValue);
				if (continuousValue.HasValue)
				{
					// A vertical bar takes the mapped join value as Y and a horizontal bar takes
					// it as X; a null base point or an unmapped value leaves the base point
					// unchanged.
					if (ChartView._errorBarOverlayView()._isVertical())
					{
						ret.Y = continuousValue.Value;
					}
					else
					{
						ret.X = continuousValue.Value;
					}
				}
			}

			return ret;
		}
	}
}

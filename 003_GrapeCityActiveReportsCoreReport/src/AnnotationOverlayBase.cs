/*
 * Builds the view for a Cartesian annotation overlay. The constructor keeps the group view, asks
 * the subclass for its annotation definition, and copies the owner's parsed offset onto it.
 * Subclasses may override XValues and YValues so the range provider can include their points. The
 * axis checks compare a value against the group's current axis scale.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System.Collections.Generic;
	/// <summary>
	/// CartesianAnnotationOverlay is a class of ItemView. It is a base class for defining view model of Cartesian annotation and overlay series.
	/// </summary>
	internal abstract class AnnotationOverlayBase : AnnotationBase, IScatterPointCoordinates, IAnnotationView, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IChartElement
	{
		protected readonly GroupView annotationView;
		protected abstract IAnnotation CreateOverlayDefinition();
		/// <summary>
		/// Creates the instance of CartesianAnnotationOverlayView.
		/// </summary>
		/// <param name="parent">CartesianAnnotationOverlayDataModel</param>
		/// <param name="groupView">Chart instance</param>
		public AnnotationOverlayBase(IAnnotationParent parent, GroupView groupView) : base(parent)
		{
			IPoint2D offset = default(IPoint2D);
			annotationView = groupView;
			// The offset is parsed from the owner's overlay option before the definition is
			// created. It is applied only when both the created annotation and the parsed offset
			// are non-null.
			offset = ChartGeometryHelpers._parseCoordinateValue(Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().offset);
			_updateAnnotation(this.CreateOverlayDefinition());
			if (Annotation != null)
			{
				if (offset != null)
				{
					Annotation.xOffset = offset.X;
					Annotation.yOffset = offset.Y;
				}
			}
		}
		public virtual IAnnotationParent _cartesianAnnotationOverlayView()
		{
			return _getAnnotationOverlayView() as IAnnotationParent;
		}
		/// <summary>
		/// Returns null by default, and the range provider skips any view whose X or Y list is
		/// null, so such overlays add nothing to the range.
		/// </summary>
		public virtual List<double> XValues()
		{
			return null;
		}
		public virtual List<double> YValues()
		{
			return null;
		}
		/// <summary>
		/// Returns true only when the value is above the X axis scale's maximum or below its
		/// minimum. A null value, a missing axis view or null limits give false. With a scale of 0
		/// to 10, 12 gives true and 5 gives false.
		/// </summary>
		protected bool IsInXAxisRange(double? value)
		{
			if (value == null)
			{
				return false;
			}
			IAxisView axisView = _getCartesianGroupView()._xAxisView();
			double? maximum = axisView != null ? axisView._scaleModel._maximum : default(double?);
			double? minimum = axisView != null ? axisView._scaleModel._minimum : default(double?);
			if (value != null && maximum != null && value > maximum)
			{
				return true;
			}
			if (minimum != null && value != null && value < minimum)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Applies the same test against the Y axis scale.
		/// </summary>
		protected bool IsInYAxisRange(double? value)
		{
			if (value == null)
			{
				return false;
			}
			IAxisView axisView = _getCartesianGroupView()._yAxisView();
			double? maximum = axisView != null ? axisView._scaleModel._maximum : default(double?);
			double? minimum = axisView != null ? axisView._scaleModel._minimum : default(double?);
			if (value != null && maximum != null && value > maximum)
			{
				return true;
			}
			if (minimum != null && value != null && value < minimum)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Gets the CartesianGroupView of this annotation overlay series.
		/// </summary>
		/// <returns>CartesianGroupView</returns>
		public ICartesianGroupView _getCartesianGroupView()
		{
			return annotationView._getCartesianGroupView();
		}
	}
}

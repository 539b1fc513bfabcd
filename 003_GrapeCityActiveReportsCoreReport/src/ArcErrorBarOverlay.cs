/*
 * Builds the plus and minus error-bar shapes for points on a radial chart, choosing between a
 * straight arrow and an arc. During initialisation, each non-NaN side of _varibility() goes
 * through CreateErrorBarShape and is stored in plusItems or minusItems, with the minus side passed
 * as a negated amount. GetPlusArc and _minus read that stored content back. Both axes are fetched
 * from the host's cartesian group view and cast to IRadialAxisLayout, so an axis view of any other
 * type comes back as null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ArcErrorBarOverlay : ErrorBarItemView, IErrorBarRangePointView, IErrorBarPointView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
    {
        public ArcErrorBarOverlay(IErrorBarOverlay overlay, GroupView groupView, IErrorBarValue value, ICartesianPointView pointView)
            : base(overlay, groupView, value, pointView)
        {
        }

        /// <summary>
        /// Returns null when plusItems does not exist; otherwise returns whatever EnsureInitialized
        /// stored, which it does not set when the plus value is NaN.
        /// </summary>
        public IShapeGeometry GetPlusArc()
        {
            if (plusItems != null)
            {
                return plusItems._getContent();
            }
            return null;
        }

        public IShapeGeometry _minus()
        {
            if (minusItems != null)
            {
                return minusItems._getContent();
            }
            return null;
        }

        /// <summary>
        /// Two attachers are registered in this order, and each one receives the point view and
        /// this overlay.
        /// </summary>
        protected override AttachmentAgentManager CreateAttachmentAgentManager(ICartesianPointView pointView)
        {
            AttachmentAgent[] agents = new AttachmentAgent[]
            {
                new ErrorBarPointAttacher(pointView, this),
                new AlternateErrorBarPointAttacher(pointView, this)
            };
            return new AttachmentAgentManager(agents);
        }

        private IRadialAxisLayout GetVerticalAxis()
        {
            return ChartHost._getCartesianGroupView()._verticalAxisView() as IRadialAxisLayout;
        }

        private IRadialAxisLayout GetHorizontalAxis()
        {
            return ChartHost._getCartesianGroupView()._horizontalAxisView() as IRadialAxisLayout;
        }

        /// <summary>
        /// Negating minus sends the minus side down the errorAmount &lt; 0 branches of
        /// CreateErrorBarShape, so a minus of 2 arrives there as -2.
        /// </summary>
        protected override void EnsureInitialized()
        {
            if (!DoubleHelper.isNaN(_varibility().Plus))
            {
                plusItems._setContent(CreateErrorBarShape(_varibility().Plus));
            }
            if (!DoubleHelper.isNaN(_varibility().minus))
            {
                minusItems._setContent(CreateErrorBarShape(-_varibility().minus));
            }
        }

        private IShapeGeometry CreateErrorBarShape(double errorAmount)
        {
            bool isYRelated = _errorBarOverlayView()._isYRelated();
            bool endCap = _errorBarOverlayView()._erroBarDefinition()._getErrorBarOption().endCap;

            // get start value
            double? value = _varibility().JoinValue;

            // The arrow branch runs when the axes are not swapped and the bar is not Y-related, or
            // when both are true; the other two combinations draw an arc measured on the vertical
            // axis.
            if (_isSwapedAxes() == isYRelated)
            {
                IRadialAxisLayout lineAxis = GetHorizontalAxis();
                ArrowShape arrow = new ArrowShape(errorAmount >= 0, endCap);
                // The arrow length is the scaled distance between JoinValue and JoinValue plus the
                // amount, kept positive; if either scaled value is null, the length is not
                // assigned.
                double? lineStart = lineAxis._scaleModel._value(value);
                double? lineEnd = value.HasValue ? lineAxis._scaleModel._value(new double?(value.Value + errorAmount)) : null;
                if (lineStart.HasValue && lineEnd.HasValue)
                {
                    arrow.Length = MathHelper.abs(new double?(lineEnd.Value - lineStart.Value));
                }
                return arrow;
            }

            IRadialAxisLayout axis = GetVerticalAxis();
            double? start = axis._scaleModel._value(value);
            double? end = value.HasValue ? axis._scaleModel._value(new double?(value.Value + errorAmount)) : null;
            // The sweep is the scaled end minus the scaled start, or null if either is missing.
            // For example, if the scale maps 10 to 100 and 12 to 130, a join value of 10 with an
            // amount of 2 gives a sweep of 30.
            double? sweep = (start.HasValue && end.HasValue) ? end.Value - start.Value : (double?)null;

            // An amount of exactly zero takes the plus branch.
            if (errorAmount >= 0)
            {
                ArcShape plusArc = new ArcShape(true, endCap);
                if (sweep.HasValue)
                {
                    plusArc.sweep = sweep.Value;
                }
                return plusArc;
            }

            // With a scale that rises with value, the negated sweep comes out positive. If 10 maps
            // to 100 and 8 maps to 70, an amount of -2 gives a sweep of -30 and the arc gets 30.
            ArcShape minusArc = new ArcShape(false, endCap);
            if (sweep.HasValue)
            {
                minusArc.sweep = -sweep.Value;
            }
            return minusArc;
        }
    }
}

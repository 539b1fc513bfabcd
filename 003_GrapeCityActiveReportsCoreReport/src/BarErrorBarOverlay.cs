/*
 * Builds the plus and minus error-bar lines for points on a cartesian chart. During
 * initialisation, each non-NaN side of _varibility() goes through CreateErrorBarLine, the minus
 * side as a negated amount, and the result is stored in plusItems or minusItems. Each line's
 * length is measured on the X or Y axis that _getAxisBy picks from the overlay's Y-related flag.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BarErrorBarOverlay : ErrorBarItemView, IErrorBarAxisPointView, IErrorBarPointView, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
    {
        public BarErrorBarOverlay(IErrorBarOverlay overlay, GroupView groupView, IErrorBarValue value, ICartesianPointView pointView)
            : base(overlay, groupView, value, pointView)
        {
        }

        /// <summary>
        /// ErrorBarPoint is registered before ErrorBarAttachment, and each one receives the point
        /// view and this overlay.
        /// </summary>
        protected override AttachmentAgentManager CreateAttachmentAgentManager(ICartesianPointView pointView)
        {
            AttachmentAgent[] agents = new AttachmentAgent[]
            {
                new ErrorBarPoint(pointView, this),
                new ErrorBarAttachment(pointView, this)
            };
            return new AttachmentAgentManager(agents);
        }

        /// <summary>
        /// True selects the group view's Y axis and false selects its X axis.
        /// </summary>
        public IAxisView _getAxisBy(bool IsYRelated)
        {
            ICartesianGroupView groupView = ChartHost._getCartesianGroupView();
            return IsYRelated ? groupView._yAxisView() : groupView._xAxisView();
        }

        protected override void EnsureInitialized()
        {
            if (!DoubleHelper.isNaN(_varibility().Plus))
            {
                plusItems._setContent(CreateErrorBarLine(_varibility().Plus));
            }
            if (!DoubleHelper.isNaN(_varibility().minus))
            {
                minusItems._setContent(CreateErrorBarLine(-_varibility().minus));
            }
        }

        private IShapeGeometry CreateErrorBarLine(double errorAmount)
        {
            bool endCap = _errorBarOverlayView()._erroBarDefinition()._getErrorBarOption().endCap;
            bool isYRelated = _errorBarOverlayView()._isYRelated();
            IAxisView axis = this._getAxisBy(isYRelated);
            double? value = _varibility().JoinValue;
            // The direction comes from the sign of the amount, with zero counting as plus.
            ErrorBarShape attachedLine = new ErrorBarShape(isYRelated, errorAmount >= 0, endCap);
            double? value2 = axis._scaleModel._value(value);
            // A null join value counts as 0 before the amount is added, and a null scaled value
            // counts as 0 in the difference. For example, a join value of 5 with an amount of -2
            // gives a barLen of the absolute value of scale(3) minus scale(5).
            double? num = axis._scaleModel._value((double?)(((value.HasValue ? value.GetValueOrDefault() : 0.0) + errorAmount)));
            double num2 = ((num.HasValue ? num.GetValueOrDefault() : 0.0) - (value2.HasValue ? value2.GetValueOrDefault() : 0.0));
            attachedLine.barLen = MathHelper.abs(new double?(num2));
            return attachedLine;
        }
    }
}

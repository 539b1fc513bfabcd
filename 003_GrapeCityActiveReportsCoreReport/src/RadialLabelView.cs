/*
 * Draws one tick label of a radial axis. It keeps the tick value the label was made for and
 * rotates the text around its location according to the axis angle, adding a half-turn when the
 * label falls on the left side of the circle.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RadialLabelView : AxisLabelFormatter, TickLabelView, IAxisLabelView, IShapeView, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IHoverableModel, IElementView, IChartBinding, ITickValue
    {
        public double Tick { get; private set; }
        double TickLabelView.tick => this.Tick;

        public RadialLabelView(IAxisView axisView, string valueString, double tick, AggregateValue value, List<AggregateValue> ptValue) : base(axisView, valueString, value, ptValue, null)
        {
            this.Tick = tick;
        }

        public override string label
        {
            get
            {
                var axis = _getAxisView();
                if (axis._getScaleType() != GrapeCity.DataVisualization.Options.ValueScaleType.Linear)
                {
                    return labelText;
                }
                // On a linear scale, when HasDimensionValue accepts the tick, a non-null pattern
                // overwrites labelText itself, so later reads return the pattern too. Other scale
                // types return labelText unchanged.
                if (HasDimensionValue(Tick, axis))
                {
                    var pattern = GetLabelPattern();
                    if (pattern != null)
                        labelText = pattern;
                }

                return labelText;
            }
        }

        protected override void RenderContent(IRenderSurface doc, IRenderState renderer)
        {
            var axis = _getAxisView() as IRadialAxisLayout;

            var textAngle = axis._startAngle();
            var locationAngle = axis._getOriginAngle();
            if (locationAngle != null)
                textAngle = (double)locationAngle.Value;
            // Only negative angles are normalised, by adding 2π until the angle is non-negative:
            // −π/2 becomes 3π/2.
            while (textAngle < 0)
            {
                textAngle += MathHelpers.TwoPi;
            }

            var textLocation = _getTextLocation();
            var textViewAngle = _getTextAngle();
            var flip = false;
            // A negative cosine puts the angle between π/2 and 3π/2, for example 3π/4, and such
            // labels get the extra half-turn below.
            if (Math.Cos(textAngle) < 0)
                flip = true;

            IMatrix mt = null;


            //计算矩阵
            if (textViewAngle != null && textLocation != null)
            {
                if (flip)
                {
                    // Flipped labels rotate by the text angle minus π: 30° becomes about 0.524 −
                    // 3.142 = −2.618 radians.
                    mt = PointTransforms._buildRotateMatrix(MathHelpers._degreeToRadian(textViewAngle.Value) - Math.PI, textLocation);
                }
                else
                {
                    if (textViewAngle != 0)
                        mt = PointTransforms._buildRotateMatrix(MathHelpers._degreeToRadian(textViewAngle.Value), textLocation);
                }
            }
            // mt stays null when the angle or location is missing, or when an unflipped angle is
            // 0. Assigning null clears any earlier transform.
            _textView()._transform = mt;

            renderer._axisLabels.Push(_getRotatedRectangle());

            _textView()._render(doc, renderer);
        }
    }
}

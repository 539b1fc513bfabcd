/*
 * Creates, clears, merges and copies the fill, stroke and text settings of IStyle2 objects, and
 * scales size strings that carry a unit suffix. The _build methods return a new ShapeStyle holding
 * only the arguments supplied. The _clear methods reset groups of properties to null. The _apply
 * methods merge, copying a property only when the source has it set, so unset source properties
 * leave the target alone. _copyAllStyle overwrites every property, nulls included. Seven fill and
 * stroke properties and ten font and text properties form two groups, and the "All" variants cover
 * both.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StyleBuilder
    {
        /// <summary>
        /// Each argument left null leaves the matching ShapeStyle property as the constructor set
        /// it. The fill and stroke strings become new ChartColor objects only when they are
        /// non-null.
        /// </summary>
        static public IStyle2 _buildStyle(
            double? fillOpacity = null,
            string fill = null,
            double? strokeOpacity = null,
            string stroke = null,
            double? strokeWidth = null,
            string strokeDasharray = null,
            bool? scalingStroke = null
            )
        {
            var style = new ShapeStyle();
            if (fillOpacity.HasValue)
                style.fillOpacity = fillOpacity;

            if (fill != null)
                style.Fill = new ChartColor(fill);

            if (strokeOpacity.HasValue)
                style.strokeOpacity = strokeOpacity;

            if (stroke != null)
                style.stroke = new ChartColor(stroke);

            if (strokeWidth.HasValue)
                style.strokeWidth = strokeWidth;

            if (strokeDasharray != null)
                style.strokeDasharray = strokeDasharray;

            if (scalingStroke.HasValue)
                style.scalingStroke = scalingStroke;

            return style;
        }

        /// <summary>
        /// Has the same effect as calling _clearStyle and then _clearTextStyle: it nulls all
        /// seventeen fill, stroke and text properties. A null style is a no-op.
        /// </summary>
        static public void _clearAllStyle(IStyle2 style)
        {
            if (style == null)
                return;

            style.fillOpacity = null;
            style.Fill = null;
            style.strokeOpacity = null;
            style.stroke = null;
            style.strokeWidth = null;
            style.strokeDasharray = null;
            style.scalingStroke = null;
            style.fontFamily = null;
            style.fontSize = null;
            style.fontWeight = null;
            style.fontStyle = null;
            style.textOpacity = null;
            style.textFill = null;
            style.textOverline = null;
            style.textLineThrough = null;
            style.textUnderline = null;
            style.textWritingMode = null;
        }

        /// <summary>
        /// Resets only the seven fill and stroke properties, so font and text settings survive.
        /// </summary>
        static public void _clearStyle(IStyle2 style)
        {
            if (style == null)
                return;

            style.fillOpacity = null;
            style.Fill = null;
            style.strokeOpacity = null;
            style.stroke = null;
            style.strokeWidth = null;
            style.strokeDasharray = null;
            style.scalingStroke = null;
        }

        /// <summary>
        /// Resets the ten font and text properties and leaves fill and stroke as they are.
        /// </summary>
        static public void _clearTextStyle(IStyle2 style)
        {
            if (style == null)
                return;

            style.fontFamily = null;
            style.fontSize = null;
            style.fontWeight = null;
            style.fontStyle = null;
            style.textOpacity = null;
            style.textFill = null;
            style.textOverline = null;
            style.textLineThrough = null;
            style.textUnderline = null;
            style.textWritingMode = null;
        }

        /// <summary>
        /// Works like _buildStyle without the fill arguments, so these parameters never set
        /// fillOpacity or Fill.
        /// </summary>
        static public IStyle2 _buildStrokeStyle(
           double? strokeOpacity = null,
           string stroke = null,
           double? strokeWidth = null,
           string strokeDasharray = null,
           bool? scalingStroke = null
           )
        {
            var style = new ShapeStyle();
            if (strokeOpacity.HasValue)
                style.strokeOpacity = strokeOpacity;

            if (stroke != null)
                style.stroke = new ChartColor(stroke);

            if (strokeWidth.HasValue)
                style.strokeWidth = strokeWidth;

            if (strokeDasharray != null)
                style.strokeDasharray = strokeDasharray;

            if (scalingStroke.HasValue)
                style.scalingStroke = scalingStroke;

            return style;
        }

        /// <summary>
        /// The returned style has at most fillOpacity and Fill set from the arguments.
        /// </summary>
        static public IStyle2 _buildFillStyle(
           double? fillOpacity = null,
           string fill = null)
        {
            var style = new ShapeStyle();
            if (fillOpacity.HasValue)
                style.fillOpacity = fillOpacity;

            if (fill != null)
                style.Fill = new ChartColor(fill);

            return style;
        }

        /// <summary>
        /// Merges the fill and stroke properties of value into style. A property is copied only
        /// when it is set on value (HasValue or non-null). For example, a value with only
        /// strokeWidth = 2 changes strokeWidth and nothing else. Text properties are ignored. A
        /// null value leaves style untouched. Style itself is used without a null check, so it must
        /// be non-null whenever value is.
        /// </summary>
        static public void _applyStyle(IStyle2 style, IStyle2 value)
        {
            if (value == null)
                return;

            if (value.fillOpacity.HasValue)
                style.fillOpacity = value.fillOpacity;

            if (value.Fill != null)
                style.Fill = value.Fill;

            if (value.strokeOpacity.HasValue)
                style.strokeOpacity = value.strokeOpacity;

            if (value.stroke != null)
                style.stroke = value.stroke;

            if (value.strokeWidth.HasValue)
                style.strokeWidth = value.strokeWidth;

            if (value.strokeDasharray != null)
                style.strokeDasharray = value.strokeDasharray;

            if (value.scalingStroke.HasValue)
                style.scalingStroke = value.scalingStroke;
        }

        /// <summary>
        /// Follows the same only-if-set rule as _applyStyle, but also merges the ten font and text
        /// properties.
        /// </summary>
        static public void _applyAllStyle(IStyle2 style, IStyle2 value)
        {
            if (value == null)
                return;

            if (value.fillOpacity.HasValue)
                style.fillOpacity = value.fillOpacity;

            if (value.Fill != null)
                style.Fill = value.Fill;

            if (value.strokeOpacity.HasValue)
                style.strokeOpacity = value.strokeOpacity;

            if (value.stroke != null)
                style.stroke = value.stroke;

            if (value.strokeWidth.HasValue)
                style.strokeWidth = value.strokeWidth;

            if (value.strokeDasharray != null)
                style.strokeDasharray = value.strokeDasharray;

            if (value.scalingStroke.HasValue)
                style.scalingStroke = value.scalingStroke;

            if (value.fontFamily != null)
                style.fontFamily = value.fontFamily;

            if (value.fontSize != null)
                style.fontSize = value.fontSize;

            if (value.fontWeight != null)
                style.fontWeight = value.fontWeight;

            // fontStyle is the only property that goes through EnumHelpers._toNonNullEnum, with
            // FontStyle.Normal as the fallback, rather than being assigned directly.
            if (value.fontStyle.HasValue)
                style.fontStyle = EnumHelpers._toNonNullEnum(value.fontStyle, FontStyle.Normal);

            if (value.textOpacity.HasValue)
                style.textOpacity = value.textOpacity;

            if (value.textFill != null)
                style.textFill = value.textFill;

            if (value.textOverline.HasValue)
                style.textOverline = value.textOverline;

            if (value.textLineThrough.HasValue)
                style.textLineThrough = value.textLineThrough;

            if (value.textUnderline.HasValue)
                style.textUnderline = value.textUnderline;

            if (value.textWritingMode.HasValue)
                style.textWritingMode = value.textWritingMode;


        }

        /// <summary>
        /// Merges stroke properties only, so fill and text settings on style are never touched. A
        /// null value is a no-op.
        /// </summary>
        static public void _applyStrokeStyle(IStyle2 style, IStyle2 value)
        {
            if (value == null)
                return;

            if (value.strokeOpacity.HasValue)
                style.strokeOpacity = value.strokeOpacity;

            if (value.stroke != null)
                style.stroke = value.stroke;

            if (value.strokeWidth.HasValue)
                style.strokeWidth = value.strokeWidth;

            if (value.strokeDasharray != null)
                style.strokeDasharray = value.strokeDasharray;

            if (value.scalingStroke.HasValue)
                style.scalingStroke = value.scalingStroke;
        }

        /// <summary>
        /// Merges fill properties only, so stroke and text settings on style stay as they are.
        /// </summary>
        static public void _applyFillStyle(IStyle2 style, IStyle2 value)
        {
            if (value == null)
                return;

            if (value.fillOpacity.HasValue)
                style.fillOpacity = value.fillOpacity;

            if (value.Fill != null)
                style.Fill = value.Fill;
        }

        /// <summary>
        /// A null color leaves the existing stroke in place instead of clearing it. Resetting the
        /// stroke needs _clearStyle or a direct assignment.
        /// </summary>
        static public void _applyStroke(IStyle2 style, IColor value)
        {
            if (value != null)
                style.stroke = value;
        }

        /// <summary>
        /// A null color keeps the current Fill, so this can only replace a fill, never remove it.
        /// </summary>
        static public void _applyFill(IStyle2 style, IColor value)
        {
            if (value != null)
                style.Fill = value;
        }

        /// <summary>
        /// Unlike _applyAllStyle, this copies all seventeen properties unconditionally. A null on
        /// value therefore overwrites a set property on style, and style ends up with value's
        /// setting for every property. A null value returns early and changes nothing.
        /// </summary>
        static public void _copyAllStyle(IStyle2 style, IStyle2 value)
        {
            if (value == null)
                return;
            style.fillOpacity = value.fillOpacity;
            style.Fill = value.Fill;
            style.strokeOpacity = value.strokeOpacity;
            style.stroke = value.stroke;
            style.strokeWidth = value.strokeWidth;
            style.strokeDasharray = value.strokeDasharray;
            style.scalingStroke = value.scalingStroke;
            style.fontFamily = value.fontFamily;
            style.fontSize = value.fontSize;
            style.fontWeight = value.fontWeight;
            style.fontStyle = value.fontStyle;
            style.textOpacity = value.textOpacity;
            style.textFill = value.textFill;
            style.textOverline = value.textOverline;
            style.textLineThrough = value.textLineThrough;
            style.textUnderline = value.textUnderline;
            style.textWritingMode = value.textWritingMode;
        }

        /// <summary>
        /// Multiplies the numeric part of a size string by scaleRatio and keeps its unit. If
        /// parseFloat yields 2 for "2px" and scaleRatio is 1.5, the result is ValueFormatter2's
        /// text for 3 followed by "px". When parsing gives NaN, the input string is returned
        /// unchanged.
        /// </summary>
        static public string _scaleVisualValue(string value, double scaleRatio)
        {
            var num = DoubleHelper.parseFloat(value);
            // The unit is extracted separately. It is "" when no letters follow the number, so
            // "12" or "50%" get no suffix appended to the scaled number.
            var unit = _extractUnit(value);

            if (!DoubleHelper.isNaN(num))
                return ValueFormatter2.toString(num * scaleRatio) + unit;

            return value;
        }

        static string _extractUnit(string str)
        {
            // Group 2 captures the letters that directly follow an optional minus sign, the digits
            // and an optional fraction, so "-1.25em" gives "em". A leading space, or a space
            // before the unit as in "12 px", fails the anchored match.
            var r = new PatternMatcher(@"^-?\d+(\.\d+)?([a-zA-Z]+)", "");

            var result = r.exec(str);
            // A null result means the pattern did not match, which falls through to an empty unit.
            if (result != null)
                return ArrayExtensions.Get(result, 2);

            return "";
        }
    }
}

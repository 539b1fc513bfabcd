/*
 * Merges marker and selection style settings from one style object into another. Only properties
 * that are non-null in the source are copied, so unset values keep the target's own. Each method
 * returns at once when either argument is null. When the target also implements the internal
 * setter interface, the work is handed to the _mergeToInternal variants, which write through _set
 * methods instead of property setters. The selection merges run the data-point merge first and
 * then apply the adorners.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StyleOptionMerger
    {
        public static void _mergeDataPointStyleOption(IMarkerStyle one, IMarkerStyle another)
        {
            if ((another == null
                || one == null))
                return;
            // Targets that implement IMarkerProperties go to the setter-based merge, and the
            // property copies below are skipped for them.
            if (one is IMarkerProperties)
            {
                _mergeToInternalDataPointStyleOption((IMarkerProperties)
                    one, another);
                return;
            }
            // Each property is copied only when the source sets it, so a null in another never
            // clears a value already on one.
            if (another.strokeOpacity != null)
                one.strokeOpacity = another.strokeOpacity;
            if (another.Fill != null)
                one.Fill = another.Fill;
            if (another.fillOpacity != null)
                one.fillOpacity = another.fillOpacity;
            if (another.backgroundColor != null)
                one.backgroundColor = another.backgroundColor;
            if (another.stroke != null)
                one.stroke = another.stroke;
            if (another.strokeWidth != null)
                one.strokeWidth = another.strokeWidth;
            if (another.strokeDasharray != null)
                one.strokeDasharray = another.strokeDasharray;
            if (another.symbolShape != null)
                one.symbolShape = another.symbolShape;
            if (another.symbolOpacity != null)
                one.symbolOpacity = another.symbolOpacity;
            if (another.symbolStrokeOpacity != null)
                one.symbolStrokeOpacity = another.symbolStrokeOpacity;
            if (another.symbolFill != null)
                one.symbolFill = another.symbolFill;
            if (another.symbolStroke != null)
                one.symbolStroke = another.symbolStroke;
            if (another.symbolStrokeWidth != null)
                one.symbolStrokeWidth = another.symbolStrokeWidth;
            if (another.symbolStrokeDasharray != null)
                one.symbolStrokeDasharray = another.symbolStrokeDasharray;
            if (another.symbolSize != null)
                one.symbolSize = another.symbolSize;
            // On this path borderRadius is assigned by reference with no emptiness test, unlike
            // the setter-based merge below.
            if (another.borderRadius != null)
                one.borderRadius = another.borderRadius;
        }
        public static void _mergeSelectionStyleOption(ISelectionStyleOption one, ISelectionStyleOption another)
        {
            if ((another == null
                || one == null))
                return;
            // IAdornedProperties targets go to the setter-based path, which handles both the style
            // fields and the adorners.
            if (one is IAdornedProperties)
            {
                _mergeToInternalSelectionStyleOption((IAdornedProperties)
                    one, another);
                return;
            }
            // The selection style is passed on as an IMarkerStyle, so if one also implements
            // IMarkerProperties this call dispatches to the setter-based merge in turn.
            _mergeDataPointStyleOption(one, another);
            // Unlike the style fields, adorners are copied even when the source's value is null,
            // so a null there clears the target's adorners.
            one.adorners = another.adorners;
        }
        /// <summary>
        /// Follows the same non-null-only rule as the property path, but writes through the _set
        /// methods of IMarkerProperties.
        /// </summary>
        public static void _mergeToInternalDataPointStyleOption(IMarkerProperties one, IMarkerStyle another)
        {
            if ((one == null
                || another == null))
                return;
            if (another.fillOpacity != null)
                one._setFillOpacity(another.fillOpacity);
            if (another.strokeOpacity != null)
                one._setStrokeOpacity(another.strokeOpacity);
            if (another.Fill != null)
                one._setFill(another.Fill);
            if (another.backgroundColor != null)
                one._setBackgroundColor(another.backgroundColor);
            if (another.stroke != null)
                one._setStroke(another.stroke);
            if (another.strokeWidth != null)
                one._setStrokeWidth(another.strokeWidth);
            if (another.strokeDasharray != null)
                one._setStrokeDasharray(another.strokeDasharray);
            if (another.symbolShape != null)
                one._setSymbolShape(another.symbolShape);
            if (another.symbolOpacity != null)
                one._setSymbolOpacity(another.symbolOpacity);
            if (another.symbolStrokeOpacity != null)
                one._setSymbolStrokeOpacity(another.symbolStrokeOpacity);
            if (another.symbolFill != null)
                one._setSymbolFill(another.symbolFill);
            if (another.symbolStroke != null)
                one._setSymbolStroke(another.symbolStroke);
            if (another.symbolStrokeWidth != null)
                one._setSymbolStrokeWidth(another.symbolStrokeWidth);
            if (another.symbolStrokeDasharray != null)
                one._setSymbolStrokeDasharray(another.symbolStrokeDasharray);
            if (another.symbolSize != null)
                one._setSymbolSize(another.symbolSize);
            // A border radius is applied only when it is present and BorderRadiusHelper does not
            // report it empty. The target receives what BorderRadiusCloner returns, not the
            // source's reference.
            if ((another.borderRadius != null
                && !BorderRadiusHelper._isEmpty(another.borderRadius)))
                one._setBorderRadius(BorderRadiusCloner._borderRadiusOptionCloneMaker._cloneOf(another.borderRadius));
        }
        public static void _mergeToInternalSelectionStyleOption(IAdornedProperties one, ISelectionStyleOption another)
        {
            if ((another == null
                || one == null))
                return;
            // Style fields go first, then the adorners. The adorners are set without a null test,
            // so a null in another is passed to _setAdorners too.
            _mergeToInternalDataPointStyleOption(one, another);
            one._setAdorners(another.adorners);
        }
    }
}

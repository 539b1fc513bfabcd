/*
 * Supplies the text style for reference-line labels. _getTextStyle builds a style with every
 * optional argument null, then sets textFill from the reference line's stroke. A plain ChartColor
 * is used directly; for a linear or radial gradient, one colour stop is used when the gradient has
 * enough stops. The label's own TextStyle options are applied afterwards.
 * _buildReferenceLineLabelTextStylePolicy returns the instance itself, so a single object serves
 * as both owner and policy.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextStylePlugin : IInterfaceQuery, ILabelTextStylePolicy, IReferenceLineLabelPolicyOwner, IPlugin
    {
        #region Implementation
        public IStyle2 _getTextStyle(TextStyle dataPointStyles, IReferenceLineView style)
        {
            IStyle2 result = default;
            IColor stroke = default;
            double? alphaForStyle;
            // The nullable temporary is reset before each use, so alpha, shadow opacity and the
            // fifth argument all reach _buildStyle as null.
            alphaForStyle = null;
            stroke = style._getStyle().stroke;
            double? alpha = alphaForStyle;
            alphaForStyle = null;
            double? shadowOpacity = alphaForStyle;
            alphaForStyle = null;
            result = StyleBuilder._buildStyle(alpha, null, shadowOpacity, null, alphaForStyle, null, null);
            // Any other stroke kind, or a null stroke, leaves textFill as _buildStyle produced it.
            if (stroke is ChartColor)
            {
                result.textFill = (stroke as ChartColor).color;
            }
            else if (stroke is LinearGradient)
            {
                // The same lookup value serves as the bound and as the stop index, so a stop is
                // read only when the count exceeds that index.
                if ((stroke as LinearGradient).colorStops.Count > ChartDataLoader.GetIntValue(0))
                {
                    result.textFill = ArrayExtensions.Get<IColorStop>((stroke as LinearGradient).colorStops, ChartDataLoader.GetIntValue(0)).color;
                }
            }
            else if (stroke is RadialGradient)
            {
                if ((stroke as RadialGradient).colorStops.Count > ChartDataLoader.GetIntValue(0))
                {
                    result.textFill = ArrayExtensions.Get<IColorStop>((stroke as RadialGradient).colorStops, ChartDataLoader.GetIntValue(0)).color;
                }
            }
            // Applying the label's options last lets them act on top of the stroke-derived fill.
            ChartOptionConverter._applyTextStyleOption(result, dataPointStyles);
            return result;
        }
        public ILabelTextStylePolicy _buildReferenceLineLabelTextStylePolicy()
        {
            return this;
        }
        public string Name
        {
            get;
            private set;
        }
        public string Type
        {
            get;
            private set;
        }
        public double priority
        {
            get;
            private set;
        }
        public IInterfaceQuery queryInterface(string plugin)
        {
            // The name must match one of three interface full names; any other name gets null.
            if (!(plugin == typeof(IPlugin).FullName || plugin == typeof(IReferenceLineLabelPolicyOwner).FullName || plugin == typeof(ILabelTextStylePolicy).FullName))
            {
                return null;
            }
            return this;
        }
        #endregion
        #region Constructors
        public TextStylePlugin()
        {
            Name = "DefaultAquaTextStyle";
            priority = ChartDataLoader.GetDoubleValue(0);
            Type = "ElementStyle";
        }
        #endregion
        #region Fields
        public static readonly TextStylePlugin defaultPlugin = new TextStylePlugin();
        #endregion
    }
}

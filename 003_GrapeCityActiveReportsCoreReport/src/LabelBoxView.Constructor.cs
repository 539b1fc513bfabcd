using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LabelBoxView
    {
        // A trendline's equation box: framed with the options' style and, when the options give both, moved to their
        // left and top.
        public LabelBoxView(ITrendlineLabelView view, List<MathExpression> expressionItems, IEquationOptions options)
            : base(view, expressionItems, options as IPositioned)
        {
            _translateX = options.left;
            _translateY = options.top;
            _legendBackgroundBorder = options.style;
        }
    }
}

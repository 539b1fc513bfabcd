using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LabelBoxView
    {
        /// <summary>
        /// An equation label in a box: placed at the option's left/top when both are given, framed with its style.
        /// </summary>
        public LabelBoxView(ITrendlineLabelView view, List<MathExpression> expressionItems, IEquationOptions options)
            : base(view, expressionItems, options)
        {
            _translateX = options.left;
            _translateY = options.top;
            _legendBackgroundBorder = options.style;
        }
    }
}

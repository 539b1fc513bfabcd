/*
 * A pattern item that pairs an IStyle2 with a content string; both can be set publicly, and
 * equalsWith compares them by value.
 */
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class StyledColor : IPatternItem, IValueEquatable<IPatternItem>
    {
        private IStyle2 _style;

        private string _content;

        public IStyle2 style
        {
            get
            {
                return _style;
            }

            set
            {
                _style = value;
            }
        }

        public string content
        {
            get
            {
                return _content;
            }

            set
            {
                _content = value;
            }
        }

        public StyledColor(IStyle2 style, string content)
        {
            this.style = style;
            this.content = content;
        }

        /// <summary>
        /// Checks null, then same reference, then type. Styles are compared with StyleComparer and
        /// content with string equality, which is ordinal and treats two null contents as equal.
        /// Both properties have public setters, so the result can change if either object is
        /// modified afterwards.
        /// </summary>
        public bool equalsWith(IPatternItem other)
        {
            if (0 == ((other != null ? 1 : 0)))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (this == other)
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }

            if (!(other is StyledColor))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (false == (StyleComparer._styleEqualityComparer._equalsWith(style, (other as StyledColor).style)))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            return content == (other as StyledColor).content;
        }
    }
}

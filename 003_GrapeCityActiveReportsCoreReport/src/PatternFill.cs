/*
 * A pattern color made of a background IColor and a list of pattern items, whose references are
 * fixed at construction because every setter is private. Its ColorType comes from a looked-up
 * value rather than a parameter. equalsWith compares by value in order: null, same reference,
 * type, then the background through ColorComparer, and finally the pattern lists through
 * PatternWithStyleComparer's list comparer.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class PatternFill : IPatternColor, IColor, IValueEquatable<IColor>
    {
        private ColorType _colorType;

        private IColor _backgroundColor;

        private List<IPatternItem> _pattern;

        public PatternFill(IColor backgroundColor, List<IPatternItem> pattern)
        {
            ColorType = (ColorType)ChartDataLoader.GetIntValue(14);
            // Both arguments are stored as given, with no null check, so a null background or
            // pattern list reaches the comparers in equalsWith.
            this.backgroundColor = backgroundColor;
            this.pattern = pattern;
        }

        public ColorType ColorType
        {
            get
            {
                return _colorType;
            }

            private set
            {
                _colorType = value;
            }
        }

        public IColor backgroundColor
        {
            get
            {
                return _backgroundColor;
            }

            private set
            {
                _backgroundColor = value;
            }
        }

        public List<IPatternItem> pattern
        {
            get
            {
                return _pattern;
            }

            private set
            {
                _pattern = value;
            }
        }

        /// <summary>
        /// Any IColor that is not a PatternFill, even another IPatternColor, gets the same result
        /// as a null argument.
        /// </summary>
        public bool equalsWith(IColor other)
        {
            if (0 == ((other != null ? 1 : 0)))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (this == other)
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }

            if (!(other is PatternFill))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (false == (ColorComparer._colorEqualityComparer._equalsWith(backgroundColor, (other as PatternFill).backgroundColor)))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            return PatternWithStyleComparer._patternWithStyleArrayEqualityComparer._equalsWith(pattern, (other as PatternFill).pattern);
        }
    }
}

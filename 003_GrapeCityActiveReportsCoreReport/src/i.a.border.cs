/*
 * Holds the 2D points that chart legends use, each of which is either a flagged center point or an
 * explicit X/Y pair, and builds them from text in two stages. ExpressionSourceBuilder removes the
 * text that one pattern matches and checks the remainder against a second pattern, wrapping
 * accepted text in an ExpressionSource. ChartPointBuilder then runs a third pattern over that
 * expression. When a particular capture group is present it builds the point from loader values
 * alone; otherwise it parses two other groups into X and Y. CoordinateEqualityComparer compares
 * two points, deciding two center points without looking at their coordinates.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// 座標。
    /// </summary>
    internal class ChartPoint2 : IPoint2D, IInterfaceQuery
    {
        /// <summary>
        /// Set once in the constructor. When it is set, _toString, _clone and the comparer all take
        /// their center-point path and ignore X and Y.
        /// </summary>
        private readonly bool isCenter;
        private double xValue;
        private double yValue;

        /// <summary>
        /// Both coordinates default to NaN, so a point can be made without values. The setters
        /// refuse NaN, so NaN can only come from here.
        /// </summary>
        public ChartPoint2(bool center, double x = double.NaN, double y = double.NaN)
        {
            isCenter = center;
            xValue = x;
            yValue = y;
        }

        public double X
        {
            get
            {
                return xValue;
            }
            set
            {
                // Assigning NaN is silently ignored and the old value stays. For example, setting
                // X = NaN on a point whose X is 3 leaves X at 3.
                if (!double.IsNaN(value) )
                {
                    xValue = value;
                }
            }
        }

        public double Y
        {
            get
            {
                return yValue;
            }
            set
            {
                if (!double.IsNaN(value))
                {
                    yValue = value;
                }
            }
        }

        public bool _center()
        {
            return isCenter;
        }

        /// <summary>
        /// A center point yields one fixed resource text. Any other point yields X and Y, each
        /// formatted by ValueFormatter2 and joined by a resource separator.
        /// </summary>
        public string _toString()
        {
            if (isCenter)
            {
                return TextResources.DecodeText("", 59452);
            }
            else
            {
                return ValueFormatter2.toString(xValue) + TextResources.DecodeText("", 62927) + ValueFormatter2.toString(yValue);
            }
        }

        public IPoint2D _clone()
        {
            if (isCenter)
            {
                // The copy is not taken from this point's fields: its flag and both coordinates
                // come from the same ChartDataLoader values that ChartPointBuilder uses for a
                // center point.
                return new ChartPoint2(ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetDoubleValue(2), ChartDataLoader.GetDoubleValue(2));
            }
            else
            {
                // A non-center copy carries this point's xValue and yValue, with its flag taken
                // from ChartDataLoader.GetIntValue(0).
                return new ChartPoint2(ChartDataLoader.GetIntValue(0) != 0, xValue, yValue);
            }
        }

        public IInterfaceQuery queryInterface(string name)
        {
            // Returns this only when name equals one resource text; any other name gives null.
            if (name == TextResources.DecodeText("", 58593))
            {
                return this;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// 座標クラスをビルドする。
    /// </summary>
    internal class ChartPointBuilder
    {
        /// <summary>
        /// May be null, in which case _build returns null.
        /// </summary>
        private readonly IExpressionHolder holder;

        public ChartPointBuilder(IExpressionHolder expressionHolder)
        {
            holder = expressionHolder;
        }

        public IPoint2D _build()
        {
            if (this.holder != null)
            {
                string expression = holder._expression;
                // If the pattern does not match the expression, no point is built and the result
                // is null.
                PatternMatch match = new PatternMatcher(TextResources.DecodeText("", 61673), "").exec(expression);
                if (match == null)
                {
                    return null;
                }
                else
                {
                    // When this capture group is present, the point is built from the loader
                    // values rather than from the text.
                    if (ArrayExtensions.Get((System.Collections.Generic.List<string>)match, ChartDataLoader.GetIntValue(1)) != null)
                    {
                        return new ChartPoint2(ChartDataLoader.GetIntValue(1) != 0, ChartDataLoader.GetDoubleValue(2), ChartDataLoader.GetDoubleValue(2));
                    }
                    else
                    {
                        // X and Y come from two further capture groups and are parsed with
                        // DoubleHelper.parseFloat.
                        double x = DoubleHelper.parseFloat(ArrayExtensions.Get((System.Collections.Generic.List<string>)match, ChartDataLoader.GetIntValue(3)));
                        double y = DoubleHelper.parseFloat(ArrayExtensions.Get((System.Collections.Generic.List<string>)match, ChartDataLoader.GetIntValue(14)));
                        return new ChartPoint2(ChartDataLoader.GetIntValue(0) != 0, x, y);
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 座標型の値に対する比較器。
    /// </summary>
    internal class CoordinateEqualityComparer : IValueEquality<IPoint2D>
    {
        /// <summary>
        /// Checks run in a fixed order: both null, then exactly one null, then both center, then
        /// exact == on X and Y. A center point compared with a non-center one falls through to the
        /// coordinate test. Because C# == is false for NaN, any point with a NaN coordinate never
        /// matches at that last step.
        /// </summary>
        public bool _equalsWith(IPoint2D first, IPoint2D second)
        {
            if (first == null && second == null)
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            if (first == null || second == null)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            if (first._center() && second._center())
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            return first.X == second.X && first.Y == second.Y;
        }

        public CoordinateEqualityComparer()
        {
        }

        /// <summary>
        /// Shared instance; the class has no fields, so one instance serves every caller.
        /// </summary>
        public static readonly CoordinateEqualityComparer _coordinateValueEqualityComparer = new CoordinateEqualityComparer();
    }

    /// <summary>
    /// 座標の指定を表わす。
    /// </summary>
    internal class ExpressionSource : IExpressionHolder
    {
        /// <summary>
        /// Assigned only through the constructor, because the property setter is private.
        /// </summary>
        private string expressionText;

        public ExpressionSource(string expression)
        {
            _expression = expression;
        }

        public string _expression
        {
            get
            {
                return this.expressionText;
            }
            private set
            {
                expressionText = value;
            }
        }
    }

    /// <summary>
    /// 座標の生成ファクトリ。
    /// </summary>
    internal class ExpressionSourceBuilder
    {
        /// <summary>
        /// 座標の指定からビルダを生成する。
        /// </summary>
        /// <param name="spec">値の指定。</param>
        /// <returns>座標クラスのビルダ。</returns>
        public IExpressionHolder _build(string spec)
        {
            // A null spec yields null, and no pattern is run.
            if (spec == null)
            {
                return null;
            }
            // Every match of the first pattern is removed, and the flags for that pattern also
            // come from a resource text. The validator then judges what is left, and that same
            // stripped text is what gets stored.
            spec = StringExtensions.replace(spec, new PatternMatcher(TextResources.DecodeText("", 62528), TextResources.DecodeText("", 61135)), "");
            PatternMatcher validator = new PatternMatcher(TextResources.DecodeText("", 60842), "");
            if (validator.test(spec))
            {
                return new ExpressionSource(spec);
            }
            return null;
        }

        public ExpressionSourceBuilder()
        {
        }

        /// <summary>
        /// Shared instance; the builder keeps no state between calls.
        /// </summary>
        public static readonly ExpressionSourceBuilder _defaultBuilder = new ExpressionSourceBuilder();
    }
}

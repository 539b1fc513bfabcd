/*
 * Evaluates an expression string against a view. Sub-expressions are evaluated first and their
 * results are spliced into the text. The remaining text, minus a fixed leading offset, is then
 * used as a property path read from the view. Property accessors are created once per path and
 * cached for the lifetime of the evaluator.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class ExpressionEvaluator : ExpressionBase, IEvaluableExpression, IExpression {
        private readonly IValueStore<string, IEvaluableExpression> _subExpressions;
        private readonly IValueStore<string, IValueAccessor<object>> _valueNodeCache;

        public ExpressionEvaluator(string expression, IValueStore<string, IEvaluableExpression> subExpressions) : base(expression) {
            _subExpressions = subExpressions;
            _valueNodeCache = new IValueStore<string, IValueAccessor<object>>();
        }

        /// <summary>
        /// Override point for subclasses that need a different accessor per path;
        /// GetCachedValueNode calls it only on a cache miss.
        /// </summary>
        protected virtual IValueAccessor<object> CreateValueNode(string path) {
            return new PropertyAccessor(path);
        }

        protected IValueAccessor<object> GetCachedValueNode(string path) {
            IValueAccessor<object> node = _valueNodeCache._get(path);
            if (node != null) {
                return node;
            }
            node = CreateValueNode(path);
            _valueNodeCache._set(path, node);
            return node;
        }

        public object _evaluate(IView view) {
            if (view == null) {
                return null;
            }
            string expression = _expression;
            // One special expression short-circuits and returns the view itself.
            if (expression == TextResources.DecodeText("", 60240)) {
                return view;
            }
            // Keys are replaced in the order the store yields them; a sub-result of neither
            // accepted type throws with that value.
            foreach (string key in _subExpressions._keys) {
                object value = _subExpressions._get(key)._evaluate(view);
                string text;
                if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 59170)) {
                    text = ObjectExtensions.toString(value);
                } else if (DoubleHelper.TypeOf(value) == TextResources.DecodeText("", 63283)) {
                    text = value as string;
                } else {
                    throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(17), new object[] { value });
                }
                expression = StringExtensions.replace(expression, key, TextResources.DecodeText("", 59947) + text + TextResources.DecodeText("", 62721));
            }
            PatternMatcher matcher = new PatternMatcher(TextResources.DecodeText("", 61177), "");
            PatternMatch match = matcher.exec(expression);
            // When the pattern matches, the path from the first match is read first, and a null
            // there makes the whole result null without reading the full path.
            if (match != null) {
                if (GetCachedValueNode(StringExtensions.substring(ArrayExtensions.Get<string>(match, 0), ChartDataLoader.GetDoubleValue(57)))._getValue(view) == null) {
                    return null;
                }
            }
            return GetCachedValueNode(StringExtensions.substring(expression, ChartDataLoader.GetDoubleValue(57)))._getValue(view);
        }
    }
}

/*
 * Decides whether a chart point matches a list of identity expressions written as "{a, b, c}". The
 * constructor builds a calculation engine from the built-in registry, passing itself as the
 * identity resolver, and parses the list once. evaluate stores the point as the current context
 * and looks up each expression through getIdentityValue. That lookup wraps the text in a cached
 * ExpressionBase and reads it through a cached PropertyAccessor. Only expressions whose value
 * comes back null are sent to the engine, and the first null or false engine result makes evaluate
 * return false.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal class ExpressionFilter : IIdentityResolver
    {
        /// <summary>
        /// Built in the constructor. If it is null, evaluate returns false for every point.
        /// </summary>
        readonly ICalculationEngine _disposeReleaser;
        readonly List<string> _identityExpressions;
        readonly IValueStore<string, IExpression> _identityExpressionCache;
        readonly IValueStore<string, IValueAccessor<object>> _expressionCache;
        /// <summary>
        /// Set by evaluate and read by _getValue through GetCurrentContext, so overlapping evaluate
        /// calls on one instance would overwrite each other's point.
        /// </summary>
        IChartPointView _dataItem;

        public ExpressionFilter(string identityExpression, PluginCollection options = null)
        {
            var plugins = new List<IPluginConfig>();
            _disposeReleaser = CalculationEngineRegistry._defaultBuildInCalculationEngineBuilders()._calculationEngine("BuildIn", this, plugins, options);
            // Gives an empty list for an empty string, null for text not wrapped in braces, and
            // throws for a null string at the Length check.
            _identityExpressions = _idExpressionParse(identityExpression);
            _expressionCache = new IValueStore<string, IValueAccessor<object>>();
            _identityExpressionCache = new IValueStore<string, IExpression>();
        }

        protected IChartPointView GetCurrentContext()
        {
            return _dataItem;
        }

        protected IValueAccessor<object> CreateBinding(string expression)
        {
            return new PropertyAccessor(expression);
        }

        protected IValueAccessor<object> GetOrCreateBinding(string expression)
        {
            var ret = _expressionCache._get(expression);
            if(ret != null)
            {
                return ret;
            } else
            {
                ret = CreateBinding(expression);
                _expressionCache._set(expression, ret);
                return ret;
            }
        }

        protected IExpression GetIdentityExpression(string expression)
        {
            var ret = _identityExpressionCache._get(expression);
            if(ret != null)
            {
                return ret;
            } else
            {
                ret = new ExpressionBase(expression);
                _identityExpressionCache._set(expression, ret);
                return ret;
            }
        }

        // do calc
        protected object EvaluateIdentity(IExpression expression)
        {
            return _getValue(expression._expression);
        }

        public bool evaluate(IChartPointView dataItem)
        {
            if(_disposeReleaser == null)
            {
                return false;
            }

            if (_identityExpressions == null)
            {
                return false;
            }

            // Starting at true means an empty list, from "" or "{}", makes every point match.
            bool ret = true;

            _dataItem = dataItem;
            foreach(var expression in _identityExpressions)
            {
                if (!ret) break;

                // A non-null value passes without the engine. For "{Name, Total}" with Name giving
                // "A" and Total giving null, only Total is sent to the engine. A null or false
                // result sets ret to false, and the next pass breaks.
                if (getIdentityValue(expression) == null)
                {
                    var result = _disposeReleaser.evaluate("whetherEvaluateSuccessfuly", expression);
                    // A non-bool engine result throws at the cast.
                    if (result == null || !(bool)result)
                    {
                        ret = false;
                    }
                }
            }

            return ret;
        }

        List<string> _idExpressionParse(string data)
        {
            var ret = new List<string>();
            if (data.Length == 0)
            {
                return ret;
            }

            string text = StringExtensions.trim(data);
            if (StringExtensions.charAt(text, 0) != "{")
            {
                return null;
            }

            if (StringExtensions.charAt(text, text.Length - 1) != "}")
            {
                return null;
            }

            // The text between the braces is split on commas, and trimmed empty pieces are
            // dropped. For example, "{ a , ,b }" yields ["a", "b"].
            var vals = StringExtensions.split(StringExtensions.slice(text, 1, text.Length - 1), ",");
            foreach(var val in vals)
            {
                var iden = StringExtensions.trim(val);
                if(iden != null && iden != "")
                {
                    ArrayExtensions.Push(ret, new[] { iden });
                }
            }

            return ret;
        }

        object _getValue(string expression)
        {
            var item = GetCurrentContext();
            try
            {
                var exp = GetOrCreateBinding(expression);
                // The point's Items are tried first, and the point object itself only when that
                // gives null.
                var val = exp._getValue(item.Items);
                if (val == null)
                {
                    val = exp._getValue(item);
                }

                return val;
            }catch { }

            return null;
        }

        public bool isIdentityExpression(string expression)
        {
            // GetIdentityExpression creates and caches an expression whenever none is stored, so
            // this returns true for any text that constructs without throwing.
            return GetIdentityExpression(expression) != null;
        }

        public object getIdentityValue(string expression)
        {
            var val = GetIdentityExpression(expression);
            if(val != null)
            {
                return EvaluateIdentity(val);
            }

            return null;
        }
    }
}

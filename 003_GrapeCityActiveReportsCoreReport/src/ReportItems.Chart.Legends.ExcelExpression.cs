/*
 * Recognizes expressions that begin with the literal [/@xlsx] marker and wraps the remainder as
 * the expression's syntax text.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ExcelExpression : IExpressionSyntax
    {
        private readonly string _expr;

        static public ExcelExpression _from( string expression )
        {
            if ( expression == null )
            {
                return null;
            }

            if ( _isExcelExpression( expression ) )
            {
                return new ExcelExpression( StringExtensions.substring( expression, "[/@xlsx]".Length ) );
            }

            return null;
        }

        static public bool _isExcelExpression( string expression )
        {
            if ( expression == null )
            {
                return false;
            }

            var regExp = new PatternMatcher( "^\\[\\/\\@xlsx\\](.*)", "" );

            return regExp.test( expression );
        }



        public string syntaxExpression
        {
            get {
                return _expr;
            }
        }

        /// <summary>
        /// Protected, so outside subclasses instances come only from _from.
        /// </summary>
        protected ExcelExpression( string expr ) : base()
        {
            _expr = expr;
        }
    }
}

/*
 * This static factory builds the nodes of the expression syntax tree, with one method per node
 * shape. The unary and binary helpers differ only in the SyntaxTreeKind they stamp on the node. A
 * tree for a > 1 && b is therefore built bottom-up by nesting calls, and visitors later read Kind
 * to pick the operator. No operand is checked here, so null children are stored as given.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ExpressionFactory
    {
        /// <summary>
        /// Builds a ternary node. All three branches are stored, and nothing is evaluated at this
        /// point.
        /// </summary>
        public static IConditionalExpression _condition(IExpression2 condition, IExpression2 trueExpression, IExpression2 falseExpression)
        {
            return new ConditionalExpression(condition, trueExpression, falseExpression);
        }

        /// <summary>
        /// IsTrue is a separate kind from Not, so a visitor can tell a truth test apart from a
        /// negation.
        /// </summary>
        public static IUnaryExpression _isTrue(IExpression2 operand)
        {
            return new UnaryExpression(SyntaxTreeKind.IsTrue, operand);
        }

        /// <summary>
        /// The node only records AndAlso or OrElse. Whether the right operand is skipped is up to
        /// the visitor that evaluates the tree.
        /// </summary>
        public static IBinaryExpression _andAlso(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.AndAlso, leftOperand, rightOperand);
        }

        public static IBinaryExpression _orElse(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.OrElse, leftOperand, rightOperand);
        }

        public static IBinaryExpression _equal(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.Equal, leftOperand, rightOperand);
        }

        public static IBinaryExpression _notEqual(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.NotEqual, leftOperand, rightOperand);
        }

        public static IBinaryExpression _greaterThan(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.GreaterThan, leftOperand, rightOperand);
        }

        public static IBinaryExpression _greaterThanOrEqual(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.GreaterThanOrEqual, leftOperand, rightOperand);
        }

        public static IBinaryExpression _lessThan(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.LessThan, leftOperand, rightOperand);
        }

        public static IBinaryExpression _lessThanOrEqual(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.LessThanOrEqual, leftOperand, rightOperand);
        }

        /// <summary>
        /// The arithmetic helpers from Add through _modulo share the BinaryExpression shape. For
        /// example, Add(x, _literal(2.0)) yields a node of kind Add whose right operand is a
        /// NumericLiteral.
        /// </summary>
        public static IBinaryExpression Add(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.Add, leftOperand, rightOperand);
        }

        public static IBinaryExpression _subtract(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.Subtract, leftOperand, rightOperand);
        }

        public static IBinaryExpression _multiply(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.Multiply, leftOperand, rightOperand);
        }

        public static IBinaryExpression _divide(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.Divide, leftOperand, rightOperand);
        }

        public static IBinaryExpression _modulo(IExpression2 leftOperand, IExpression2 rightOperand)
        {
            return new BinaryExpression(SyntaxTreeKind.Modulo, leftOperand, rightOperand);
        }

        /// <summary>
        /// _negate and _unaryPlus produce arithmetic sign kinds, which are distinct from the
        /// logical Not below.
        /// </summary>
        public static IUnaryExpression _negate(IExpression2 operand)
        {
            return new UnaryExpression(SyntaxTreeKind.Negate, operand);
        }

        public static IUnaryExpression _unaryPlus(IExpression2 operand)
        {
            return new UnaryExpression(SyntaxTreeKind.UnaryPlus, operand);
        }

        public static IUnaryExpression Not(IExpression2 operand)
        {
            return new UnaryExpression(SyntaxTreeKind.Not, operand);
        }

        /// <summary>
        /// Element access stores the target and the index, as in x[i]. Property access, by
        /// contrast, stores the member as a plain name string rather than a node, as in x.name.
        /// </summary>
        public static IElementAccessExpression _elementAccess(IExpression2 expression, IExpression2 argumentExpression)
        {
            return new ElementAccessExpression(expression, argumentExpression);
        }

        public static IPropertyAccessExpression _propertyAccess(IExpression2 expression, string name)
        {
            return new PropertyAccessExpression(expression, name);
        }

        /// <summary>
        /// Grouping is kept as its own node, so the tree still records where parentheses were
        /// written.
        /// </summary>
        public static IParentsExpression _parens(IExpression2 expression)
        {
            return new ParensExpression(expression);
        }

        /// <summary>
        /// The literal kind is chosen from the runtime type: null gives NullLiteral, string gives
        /// StringLiteral, double gives NumericLiteral, and bool gives TrueLiteral or FalseLiteral
        /// depending on its value. Only a boxed double counts as numeric, so an int such as 5 falls
        /// through every test and throws ChartFormatException with UnexpectedLiteralValueType.
        /// Passing 5.0 produces a NumericLiteral instead.
        /// </summary>
        public static ILiteralExpression _literal(object value)
        {
            if (value == null)
            {
                return new LiteralExpression(SyntaxTreeKind.NullLiteral, value);
            }
            if (value is string)
            {
                return new LiteralExpression(SyntaxTreeKind.StringLiteral, value);
            }
            if (value is double)
            {
                return new LiteralExpression(SyntaxTreeKind.NumericLiteral, value);
            }
            if (value is bool && (bool)value)
            {
                return new LiteralExpression(SyntaxTreeKind.TrueLiteral, value);
            }
            if (value is bool && !(bool)value)
            {
                return new LiteralExpression(SyntaxTreeKind.FalseLiteral, value);
            }

            throw new ChartFormatException(ErrorCode.UnexpectedLiteralValueType, new object[] { value });
        }

        /// <summary>
        /// Builds an AtExpression identifier node. Unlike _ident, it takes no name argument.
        /// </summary>
        public static IIdentifierExpression At()
        {
            return new AtExpression();
        }

        /// <summary>
        /// Wraps a name as an identifier node. Resolving the name is left to whatever visitor
        /// evaluates the tree.
        /// </summary>
        public static IIdentifierExpression _ident(string name)
        {
            return new IdentifierExpression2(name);
        }
    }
}

/*
 * These are the node classes of the expression syntax tree. Each node stores its SyntaxTreeKind in
 * the shared base and implements _accept by calling the single visitor method for its shape. As a
 * result, a visitor handles every binary operator in _visitBinary and reads Kind to tell Add from
 * Equal. Most children are set once through private setters. The exceptions are
 * LiteralExpression's value and ElementAccessExpression's two children, which have public setters
 * and can be replaced after construction.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Base class for every node. Kind is fixed at construction.
    /// </summary>
    internal abstract class ExpressionNode : IExpression2
    {
        public ExpressionNode(SyntaxTreeKind kind)
        {
            Kind = kind;
        }

        /// <summary>
        /// This is the double-dispatch entry point. The caller chooses the result type R, so
        /// different visitors can evaluate, print or check the same tree.
        /// </summary>
        public abstract R _accept<R>(IExpressionVisitor<R> visitor);

        public SyntaxTreeKind Kind { get; private set; }
    }

    /// <summary>
    /// Kind says which literal this is, while _value holds the raw object, for example 2.0 for a
    /// NumericLiteral or null for a NullLiteral.
    /// </summary>
    internal class LiteralExpression : ExpressionNode, ILiteralExpression, IExpression2
    {
        public LiteralExpression(SyntaxTreeKind kind, object value)
            : base(kind)
        {
            _value = value;
        }

        public override R _accept<R>(IExpressionVisitor<R> visitor)
        {
            return visitor._visitLiteral(this);
        }

        public object _value { get; set; }
    }

    /// <summary>
    /// Always of kind Identifier. The name is stored unresolved.
    /// </summary>
    internal class IdentifierExpression2 : ExpressionNode, IIdentifierExpression, IExpression2
    {
        public IdentifierExpression2(string name)
            : base(SyntaxTreeKind.Identifier)
        {
            Name = name;
        }

        public override R _accept<R>(IExpressionVisitor<R> visitor)
        {
            return visitor._visitIdentifier(this);
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// One node type serves several unary kinds: ExpressionFactory uses it for Negate, UnaryPlus,
    /// Not and IsTrue, and the kind passed in tells them apart.
    /// </summary>
    internal class UnaryExpression : ExpressionNode, IUnaryExpression, IExpression2
    {
        public UnaryExpression(SyntaxTreeKind kind, IExpression2 operand)
            : base(kind)
        {
            _operand = operand;
        }

        public override R _accept<R>(IExpressionVisitor<R> visitor)
        {
            return visitor._visitUnary(this);
        }

        public IExpression2 _operand { get; private set; }
    }

    /// <summary>
    /// This node is shared by the logical, comparison and arithmetic operators. Operand order
    /// matters for Subtract, Divide, Modulo and the ordering comparisons.
    /// </summary>
    internal class BinaryExpression : ExpressionNode, IBinaryExpression, IExpression2
    {
        public BinaryExpression(SyntaxTreeKind kind, IExpression2 leftOperand, IExpression2 rightOperand)
            : base(kind)
        {
            _leftOperand = leftOperand;
            _rightOperand = rightOperand;
        }

        public override R _accept<R>(IExpressionVisitor<R> visitor)
        {
            return visitor._visitBinary(this);
        }

        public IExpression2 _leftOperand { get; private set; }

        public IExpression2 _rightOperand { get; private set; }
    }

    /// <summary>
    /// Holds the condition and both branches. Whether both branches get evaluated is decided by the
    /// visitor.
    /// </summary>
    internal class ConditionalExpression : ExpressionNode, IConditionalExpression, IExpression2
    {
        public ConditionalExpression(IExpression2 condition, IExpression2 trueExpression, IExpression2 falseExpression)
            : base(SyntaxTreeKind.Conditional)
        {
            _condition = condition;
            _trueExpression = trueExpression;
            _falseExpression = falseExpression;
        }

        public override R _accept<R>(IExpressionVisitor<R> visitor)
        {
            return visitor._visitConditional(this);
        }

        public IExpression2 _condition { get; private set; }

        public IExpression2 _trueExpression { get; private set; }

        public IExpression2 _falseExpression { get; private set; }
    }

    /// <summary>
    /// _expression is the indexed target, and _argumentExpression is the index.
    /// </summary>
    internal class ElementAccessExpression : ExpressionNode, IElementAccessExpression, IExpression2
    {
        public ElementAccessExpression(IExpression2 expression, IExpression2 argumentExpression)
            : base(SyntaxTreeKind.ElementAccess)
        {
            _expression = expression;
            _argumentExpression = argumentExpression;
        }

        public override R _accept<R>(IExpressionVisitor<R> visitor)
        {
            return visitor._visitElementAccess(this);
        }

        public IExpression2 _expression { get; set; }

        public IExpression2 _argumentExpression { get; set; }
    }

    /// <summary>
    /// Name is a plain string rather than a child node, so a visitor descends only into
    /// _expression.
    /// </summary>
    internal class PropertyAccessExpression : ExpressionNode, IPropertyAccessExpression, IExpression2
    {
        public PropertyAccessExpression(IExpression2 expression, string name)
            : base(SyntaxTreeKind.PropertyAccess)
        {
            _expression = expression;
            Name = name;
        }

        public override R _accept<R>(IExpressionVisitor<R> visitor)
        {
            return visitor._visitPropertyAccess(this);
        }

        public IExpression2 _expression { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Dispatches to _visitParents, matching the IParentsExpression interface name.
    /// </summary>
    internal class ParensExpression : ExpressionNode, IParentsExpression, IExpression2
    {
        public ParensExpression(IExpression2 expression)
            : base(SyntaxTreeKind.Parens)
        {
            _expression = expression;
        }

        public override R _accept<R>(IExpressionVisitor<R> visitor)
        {
            return visitor._visitParents(this);
        }

        public IExpression2 _expression { get; private set; }
    }
}

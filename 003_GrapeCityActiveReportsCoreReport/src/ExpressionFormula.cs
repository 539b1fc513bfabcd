/*
 * Parses a small C-like expression language into a tree and evaluates that tree against a point
 * resolver. The parser uses recursive descent with one method per precedence level, from the
 * conditional operator down to primaries, and each method builds nodes through ExpressionFactory.
 * ExpressionEvaluator2 parses its text once in its constructor and reuses the tree. Each _evaluate
 * call makes a new EvaluationVisitor that holds the resolver and walks the tree; '@' yields the
 * resolver, and member or index access reads values from it or from other objects. The token
 * stream is the shared state: each parse method starts on the first token of its construct and
 * stops on the first token it did not consume.
 */
using GrapeCity.DataVisualization.Chart;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    #region ExpressionFormula

    internal sealed class ExpressionParser2 : IExpressionParser2 {
        /// <summary>
        /// The parser has no fields; all parsing state lives in the token stream made per _parse
        /// call, so one shared instance serves every evaluator.
        /// </summary>
        public static readonly ExpressionParser2 _defaultParser = new ExpressionParser2();

        public ExpressionParser2() {

        }

        public IExpression2 _parse(string text) {
            // The stream starts before any token, so it is advanced once here to make the first
            // token current before descent begins.
            ITokenStream tokens = (ITokenStream)(new ExpressionTokenizer(text));
            tokens._nextToken();
            IExpression2 result = this.ParseExpression(tokens);
            // Requiring EOF after the top-level expression rejects leftover input, so "1 2" throws
            // instead of silently dropping the "2".
            this.ExpectToken(tokens, Token.EOF);
            return result;
        }

        private IExpression2 ParseExpression(ITokenStream tokens) {
            return this.ParseConditional(tokens);
        }

        /// <summary>
        /// The true and false branches recurse into ParseExpression, so nesting groups to the
        /// right: a ? b : c ? d : e becomes a ? b : (c ? d : e).
        /// </summary>
        private IExpression2 ParseConditional(ITokenStream tokens) {
            IExpression2 whenTrue = default(IExpression2),
                whenFalse = default(IExpression2);
            IExpression2 condition = this.ParseOr(tokens);
            if (tokens._token() == Token.Question) {
                tokens._nextToken();
                whenTrue = this.ParseExpression(tokens);
                this.ExpectToken(tokens, Token.Colon);
                tokens._nextToken();
                whenFalse = this.ParseExpression(tokens);
                // The condition is wrapped with _isTrue before the conditional node is built; the
                // branches are not wrapped.
                condition = ExpressionFactory._condition(ExpressionFactory._isTrue(condition), whenTrue, whenFalse);
            }
            return condition;
        }

        private IExpression2 ParseOr(ITokenStream tokens) {
            IExpression2 left = this.ParseAnd(tokens);
            // The loop folds operands leftward, so a || b || c builds orElse(orElse(a, b), c);
            // '&&' binds tighter because each operand comes from ParseAnd.
            while (tokens._token() == Token.BarBar) {
                tokens._nextToken();
                IExpression2 right = this.ParseAnd(tokens);
                left = ExpressionFactory._orElse(left, right);
            }
            return left;
        }

        private IExpression2 ParseAnd(ITokenStream tokens) {
            IExpression2 left = this.ParseEquality(tokens);
            while (tokens._token() == Token.AmpersandAmpersand) {
                tokens._nextToken();
                IExpression2 right = this.ParseEquality(tokens);
                left = ExpressionFactory._andAlso(left, right);
            }
            return left;
        }

        private IExpression2 ParseEquality(ITokenStream tokens) {
            IExpression2 left = this.ParseRelational(tokens);
            while (tokens._token() == Token.EqualEqual || tokens._token() == Token.ExclamationEqual) {
                // The operator is saved before advancing, because _nextToken replaces the current
                // token that the branch below must test.
                IToken op = tokens._token();
                tokens._nextToken();
                IExpression2 right = this.ParseRelational(tokens);
                if (op == Token.EqualEqual) {
                    left = ExpressionFactory._equal(left, right);
                }
                else {
                    left = ExpressionFactory._notEqual(left, right);
                }
            }
            return left;
        }

        private IExpression2 ParseRelational(ITokenStream tokens) {
            IExpression2 right = default(IExpression2);
            IExpression2 left = this.ParseAdditive(tokens);
            // Relational operators chain left to right like the others, so a < b < c compares the
            // result of a < b with c.
            while (tokens._token() == Token.GreaterThan || tokens._token() == Token.GreaterThanEqual || tokens._token() == Token.LessThan || tokens._token() == Token.LessThanEqual) {
                IToken op = tokens._token();
                tokens._nextToken();
                right = this.ParseAdditive(tokens); {
                    if (op == Token.GreaterThan) {
                        left = ExpressionFactory._greaterThan(left, right);
                    }
                    else if (op == Token.GreaterThanEqual) {
                        left = ExpressionFactory._greaterThanOrEqual(left, right);
                    }
                    else if (op == Token.LessThan) {
                        left = ExpressionFactory._lessThan(left, right);
                    }
                    else if (op == Token.LessThanEqual) {
                        left = ExpressionFactory._lessThanOrEqual(left, right);
                    }
                }
            }
            return left;
        }

        private IExpression2 ParseAdditive(ITokenStream tokens) {
            IExpression2 left = this.ParseMultiplicative(tokens);
            // Left folding gives the usual arithmetic grouping: 1 - 2 - 3 builds
            // subtract(subtract(1, 2), 3), which is -4, not 2.
            while (tokens._token() == Token.Plus || tokens._token() == Token.Minus) {
                IToken op = tokens._token();
                tokens._nextToken();
                IExpression2 right = this.ParseMultiplicative(tokens);
                if (op == Token.Plus) {
                    left = ExpressionFactory.Add(left, right);
                }
                else {
                    left = ExpressionFactory._subtract(left, right);
                }
            }
            return left;
        }

        private IExpression2 ParseMultiplicative(ITokenStream tokens) {
            IExpression2 right = default(IExpression2);
            IExpression2 left = this.ParseUnary(tokens);
            // '*', '/' and '%' take unary expressions as operands, so 2 * -3 parses as multiply(2,
            // negate(3)).
            while (tokens._token() == Token.Asterisk || tokens._token() == Token.Slash || tokens._token() == Token.Percent) {
                IToken op = tokens._token();
                tokens._nextToken();
                right = this.ParseUnary(tokens); {
                    if (op == Token.Asterisk) {
                        left = ExpressionFactory._multiply(left, right);
                    }
                    else if (op == Token.Slash) {
                        left = ExpressionFactory._divide(left, right);
                    }
                    else if (op == Token.Percent) {
                        left = ExpressionFactory._modulo(left, right);
                    }
                }
            }
            return left;
        }

        /// <summary>
        /// Prefix operators recurse, so "--x" builds negate(negate(x)) and "!-x" builds
        /// Not(negate(x)). They bind looser than member and index access, so -a.b negates the value
        /// of a.b.
        /// </summary>
        private IExpression2 ParseUnary(ITokenStream tokens) {
            if (tokens._token() == Token.Minus) {
                tokens._nextToken();
                return ExpressionFactory._negate(this.ParseUnary(tokens));
            }
            else if (tokens._token() == Token.Exclamation) {
                tokens._nextToken();
                return ExpressionFactory.Not(this.ParseUnary(tokens));
            }
            else if (tokens._token() == Token.Plus) {
                tokens._nextToken();
                return ExpressionFactory._unaryPlus(this.ParseUnary(tokens));
            }

            return this.ParseElementAccess(tokens);
        }

        /// <summary>
        /// Indexing is applied after all dotted accesses on the same operand, so a.b[c] builds
        /// elementAccess(propertyAccess(a, "b"), c). The index is a full expression, including a
        /// conditional.
        /// </summary>
        private IExpression2 ParseElementAccess(ITokenStream tokens) {
            IExpression2 argument = default(IExpression2);
            IExpression2 target = this.ParsePropertyAccess(tokens);
            while (tokens._token() == Token.OpenBracket) {
                tokens._nextToken();
                argument = this.ParseExpression(tokens);
                this.ExpectToken(tokens, Token.CloseBracket);
                tokens._nextToken();
                target = ExpressionFactory._elementAccess(target, argument);
            }
            return target;
        }

        private IExpression2 ParsePropertyAccess(ITokenStream tokens) {
            IToken nameToken = default(IToken);
            IExpression2 target = this.ParseParens(tokens);
            while (tokens._token() == Token.Dot) {
                tokens._nextToken();
                // The name token is captured before the kind check and the advance, since the
                // advance would replace it; after a dot, only an identifier is accepted.
                nameToken = tokens._token();
                this.ExpectKind(tokens, _TokenKind.Ident);
                tokens._nextToken();
                target = ExpressionFactory._propertyAccess(target, nameToken._text);
            }
            return target;
        }

        /// <summary>
        /// The parenthesized expression is kept as its own node instead of being unwrapped, and it
        /// restarts precedence at the conditional level.
        /// </summary>
        private IExpression2 ParseParens(ITokenStream tokens) {
            if (tokens._token() == Token.OpenParen) {
                tokens._nextToken();
                IExpression2 inner = this.ParseExpression(tokens);
                this.ExpectToken(tokens, Token.CloseParen);
                tokens._nextToken();
                return ExpressionFactory._parens(inner);
            }

            return this.ParsePrimary(tokens);
        }

        private IExpression2 ParsePrimary(ITokenStream tokens) {
            IToken token = tokens._token();
            // The keyword tokens true, false and null are compared by identity before the kind
            // switch below, so they become literals and never reach the identifier case.
            if (token == Token.True) {
                tokens._nextToken();
                return ExpressionFactory._literal((object)(true));
            }

            if (token == Token.False) {
                tokens._nextToken();
                return ExpressionFactory._literal((object)(false));
            }

            if (token == Token.Null) {
                tokens._nextToken();
                return ExpressionFactory._literal(null);
            }

            switch (token._kind) {
                case _TokenKind.Literal:
                    tokens._nextToken();
                    return ExpressionFactory._literal(token._text);
                case _TokenKind.Number:
                    tokens._nextToken();
                    // Every number token becomes a double literal through DoubleHelper.parseFloat,
                    // so "3" and "3.0" both yield a double value.
                    return ExpressionFactory._literal((object)DoubleHelper.parseFloat(token._text));
            }

            if (token == Token.At) {
                tokens._nextToken();
                return ExpressionFactory.At();
            }

            // When input ends where an operand is expected, null is returned rather than thrown. A
            // trailing operator such as "1 +" therefore gives an Add node with a null right
            // operand, and the visitor evaluates null nodes to null.
            if (token == Token.EOF) {
                return null;
            }

            switch (token._kind) {
                case _TokenKind.Ident:
                    tokens._nextToken();
                    return ExpressionFactory._ident(token._text);
            }

            // Any other token in operand position, such as a stray ')' or ':', raises a BadFormat
            // exception.
            throw new ChartTypeException(ErrorCode.BadFormat, new object[0]);
        }

        /// <summary>
        /// The check only compares the current token and does not consume it, so every caller
        /// advances the stream itself after a successful check. On a mismatch, the offending token
        /// is passed as the exception argument.
        /// </summary>
        private void ExpectToken(ITokenStream tokens, IToken expected) {
            if (tokens._token() != expected) {
                ErrorCode code = ErrorCode.ParamStackCountMismatch;
                object[] args = new object[1];
                args[0] = tokens._token();
                throw new ChartFormatException(code, args);
            }
        }

        /// <summary>
        /// Like ExpectToken but it compares the token's kind, and on failure it reports that kind
        /// instead of the token.
        /// </summary>
        private void ExpectKind(ITokenStream tokens, _TokenKind expected) {
            if (tokens._token()._kind != expected) {
                ErrorCode code = ErrorCode.ParamStackCountMismatch;
                object[] args = new object[1];
                args[0] = tokens._token()._kind;
                throw new ChartFormatException(code, args);
            }
        }
    }
    #endregion

    #region BaseExpression

    internal sealed class ExpressionEvaluator2 : IExpressionEvaluator2 {
        private IExpression2 expression;

        /// <summary>
        /// Parse errors surface here in the constructor, so a bad expression fails when the
        /// evaluator is created, not when it is first evaluated.
        /// </summary>
        public ExpressionEvaluator2(string text) {
            this.expression = ExpressionParser2._defaultParser._parse(text);
        }

        /// <summary>
        /// A new visitor per call binds this call's resolver, so the same parsed tree can be
        /// evaluated against many resolvers in turn.
        /// </summary>
        public object _evaluate(IPointPathResolver resolver) {
            EvaluationVisitor visitor = new EvaluationVisitor(resolver);
            return visitor._visit(this.expression);
        }
    }

    /// <summary>
    /// Computes a value for each node by visiting its children depth first. The only context it has
    /// is the resolver, which the '@' node returns.
    /// </summary>
    internal sealed class EvaluationVisitor : IExpressionVisitor<object> {
        private IPointPathResolver resolver;

        public EvaluationVisitor(IPointPathResolver resolver) {
            this.resolver = resolver;
        }

        public object _visitBinary(IBinaryExpression expression) {
            object right = default(object);
            // The left operand is always evaluated before the right one. For AndAlso and OrElse,
            // both operands are evaluated before ScriptOperators combines them, so there is no
            // short-circuit here.
            object left = this._visit(expression._leftOperand);
            switch (expression.Kind) {
                case SyntaxTreeKind.AndAlso:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators.And(left, right);
                case SyntaxTreeKind.OrElse:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators.Or(left, right);
                case SyntaxTreeKind.Equal:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._equal(left, right);
                case SyntaxTreeKind.NotEqual:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._notEqual(left, right);
                case SyntaxTreeKind.GreaterThan:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._greaterThan(left, right);
                case SyntaxTreeKind.GreaterThanOrEqual:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._greaterThanOrEqual(left, right);
                case SyntaxTreeKind.LessThan:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._lessThan(left, right);
                case SyntaxTreeKind.LessThanOrEqual:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._lessThanOrEqual(left, right);
                case SyntaxTreeKind.Add:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators.Add(left, right);
                case SyntaxTreeKind.Subtract:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._subtract(left, right);
                case SyntaxTreeKind.Multiply:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._multiply(left, right);
                case SyntaxTreeKind.Divide:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._divide(left, right);
                case SyntaxTreeKind.Modulo:
                    right = this._visit(expression._rightOperand);
                    return ScriptOperators._modulo(left, right);
                // Conditionals are handled by _visitConditional; a node of that kind reaching this
                // method, or any unlisted kind, yields null.
                case SyntaxTreeKind.Conditional:
                    return null;
            }
            return null;
        }

        public object _visitUnary(IUnaryExpression expression) {
            object operand = this._visit(expression._operand);
            switch (expression.Kind) {
                case SyntaxTreeKind.Negate:
                    return ScriptOperators._negative(operand);
                case SyntaxTreeKind.UnaryPlus:
                    return ScriptOperators._positive(operand);
                case SyntaxTreeKind.Not:
                    return ScriptOperators.Not(operand);
                // A node of Parentheses kind arriving here is reduced to a boolean with
                // PolygonHelper.ConvertToBool, not passed through unchanged.
                case SyntaxTreeKind.Parentheses:
                    return PolygonHelper.ConvertToBool(operand);
            }
            return null;
        }

        public object _visitConditional(IConditionalExpression expression) {
            // All three parts are evaluated before the choice is made, so the branch not taken is
            // still computed. Truthiness comes from PolygonHelper.ConvertToBool.
            object condition = this._visit(expression._condition);
            object whenTrue = this._visit(expression._trueExpression);
            object whenFalse = this._visit(expression._falseExpression);
            if (PolygonHelper.ConvertToBool(condition)) {
                return whenTrue;
            }
            return whenFalse;
        }

        public object _visitElementAccess(IElementAccessExpression expression) {
            object target = this._visit(expression._expression);
            object argument = this._visit(expression._argumentExpression);
            // A null target or a null index gives null instead of a lookup, so a missing
            // intermediate value ends the chain quietly.
            if (target == null || argument == null) {
                return null;
            }

            // The index is converted to its string form and used as a property name. A resolver
            // target looks the name up through its point-path lookup, and any other object goes
            // through EnumHelpers.getPropertyValue.
            if (target is IPointPathResolver) {
                return ((IPointPathResolver)(target))._getPointPathPropertyValue(ObjectExtensions.toString(argument));
            }
            else {
                return EnumHelpers.getPropertyValue(target, ObjectExtensions.toString(argument));
            }
        }

        public object _visitPropertyAccess(IPropertyAccessExpression expression) {
            // This uses the same two-way lookup as element access, but with the name written in
            // the source, so @.x asks the resolver for "x".
            object target = this._visit(expression._expression);
            if (target is IPointPathResolver) {
                return ((IPointPathResolver)(target))._getPointPathPropertyValue(expression.Name);
            }
            else {
                return EnumHelpers.getPropertyValue(target, expression.Name);
            }
        }

        public object _visitParents(IParentsExpression expression) {
            return this._visit(expression._expression);
        }

        public object _visitLiteral(ILiteralExpression expression) {
            SyntaxTreeKind kind = expression.Kind;
            switch (kind) {
                case SyntaxTreeKind.True:
                    return (object)(true);
                case SyntaxTreeKind.False:
                    return (object)(false);
                case SyntaxTreeKind.String:
                case SyntaxTreeKind.Number:
                    // String and number literals return the value stored at parse time; for
                    // numbers, that value is the double produced by the parser.
                    return expression._value;
                case SyntaxTreeKind.Null:
                    return null;
            }

            return null;
        }

        /// <summary>
        /// An identifier evaluates to its own name as a string, not to a looked-up value. For
        /// example, @[value] first visits "value" as a string and then asks the resolver for it.
        /// </summary>
        public object _visitIdentifier(IIdentifierExpression expression) {
            return expression.Name;
        }

        /// <summary>
        /// Returning the resolver itself is what lets '@' start property and index chains that read
        /// from the current point.
        /// </summary>
        public object _visitAt(IIdentifierExpression expression) {
            return this.resolver;
        }

        /// <summary>
        /// A null node evaluates to null, which covers operands left null by the parser. Any
        /// non-null node must derive from ExpressionNode, or the cast throws.
        /// </summary>
        public object _visit(IExpression2 expression) {
            if (expression == null) {
                return null;
            }

            return ((ExpressionNode)expression)._accept(this);
        }
    }

    /// <summary>
    /// Represents '@'. Although it implements IIdentifierExpression, its _accept dispatches to
    /// _visitAt, so it evaluates to the resolver rather than to its name.
    /// </summary>
    internal sealed class AtExpression : ExpressionNode, IIdentifierExpression, IExpression2 {
        private string name;

        public string Name {
            get {
                return this.name;
            }
            private set {
                this.name = value;
            }
        }

        public AtExpression()
            : base(SyntaxTreeKind.At) {
            Name = "";
        }

        public override R _accept<R>(IExpressionVisitor<R> visitor) {
            return visitor._visitAt(this);
        }
    }
    #endregion
}

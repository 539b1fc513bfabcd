/*
 * Parses a report field expression into a tree of nodes once, then evaluates that tree for each
 * record. Parse tokenizes the text and builds the tree by recursive descent. On the way it
 * collects every name that is not a named item into Params, and it then offers each collected name
 * to the CheckNamedItem handler. Execute parses if no tree exists yet and evaluates it. Each Name
 * node goes through Resolve, which looks in the named items, then the this-object's properties,
 * then the GetNamedValue handler. Named items added after Parse are still resolved first, but
 * Parse has already listed them in Params.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace GrapeCity.ActiveReports.Internal.Scripting
{
    /// <summary>
    /// An expression of a section report's data field ("=UnitPrice * Quantity", "=rpt.Name + \" \" + City"):
    /// number, string ("...") and True/False/Nothing literals, names, member access and method calls on
    /// named items (rpt.PageNumber, Name.ToUpper()), the operators * / Mod + - &amp; = &lt;&gt; &lt; &gt; &lt;= &gt;= And
    /// Or Not with parentheses. A name that is no named item is a field or parameter: the report is asked
    /// whether it knows it (<see cref="CheckNamedItem"/>) when parsing and for its value
    /// (<see cref="GetNamedValue"/>) on each run.
    /// </summary>
    internal sealed class ScriptExpression
    {
        /// <summary>
        /// This is the handler shape for GetNamedValue: the report sets result to the value of the
        /// given name.
        /// </summary>
        public delegate void NamedValueHandler(string name, out object result);

        /// <summary>
        /// Names match ignoring case, so "RPT" finds an item added as "rpt"; adding a name again
        /// replaces its value.
        /// </summary>
        private readonly Dictionary<string, object> _namedItems = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds the tree built by Parse; it is null until then, which makes Execute parse first.
        /// </summary>
        private Node _root;
        /// <summary>
        /// Resolve can read this object's public properties by name.
        /// </summary>
        private object _this;

        public ScriptExpression(string expression)
        {
            Expr = expression;
        }

        /// <summary>The text of the expression.</summary>
        public string Expr { get; }

        /// <summary>The names of fields and parameters the expression reads, found by <see cref="Parse"/>.</summary>
        public ArrayList Params { get; } = new ArrayList();

        /// <summary>When set, a name the report does not know evaluates to null instead of failing.</summary>
        public bool DontThrowExceptionInResolveIDStack { get; set; }

        /// <summary>Asked whether a name is a field or parameter of the report.</summary>
        public event Func<string, bool> CheckNamedItem;

        /// <summary>Asked for the value of a field or parameter.</summary>
        public event NamedValueHandler GetNamedValue;

        public void SetThisObject(object thisObject) => _this = thisObject;

        public void AddNamedItem(string name, object value) => _namedItems[name] = value;

        /// <summary>Reads the expression; false when a name in it is known neither as a named item nor to the report.</summary>
        public bool Parse()
        {
            // Clearing first means Params holds only the names from this parse.
            Params.Clear();
            _root = new Parser(Expr, this).ParseAll();
            bool known = true;
            foreach (string name in Params)
            {
                // Every collected name is offered to the handler, with no stop at the first
                // unknown one; with no handler, all names count as known.
                if (CheckNamedItem != null && !CheckNamedItem(name))
                    known = false;
            }
            return known;
        }

        /// <summary>The value of the expression for the current record.</summary>
        public object Execute()
        {
            // The result of Parse is not checked here, so unknown names show up only when Resolve
            // meets them.
            if (_root == null)
                Parse();
            return _root.Evaluate(this);
        }

        private object Resolve(string name)
        {
            // Named items come first; an object added with AddNamedItem is returned as it is, so
            // member access can work on it.
            if (_namedItems.TryGetValue(name, out var item))
                return item;
            if (_this != null)
            {
                // A public property of the this-object, matched ignoring case, is read only for a
                // name that Parse did not collect into Params.
                var member = _this.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (member != null && !Params.Contains(name))
                    return member.GetValue(_this, null);
            }
            object result = null;
            // The report handler answers any other name. Without a handler the name fails with
            // InvalidOperationException, unless DontThrowExceptionInResolveIDStack is set, in
            // which case it gives null.
            if (GetNamedValue != null)
                GetNamedValue(name, out result);
            else if (!DontThrowExceptionInResolveIDStack)
                throw new InvalidOperationException("Unknown name: " + name);
            return result;
        }

        /// <summary>
        /// Each evaluation reads names afresh through the owner, so one tree serves every record.
        /// </summary>
        private abstract class Node
        {
            public abstract object Evaluate(ScriptExpression owner);
        }

        private sealed class Constant : Node
        {
            private readonly object _value;

            public Constant(object value) => _value = value;

            public override object Evaluate(ScriptExpression owner) => _value;
        }

        private sealed class Name : Node
        {
            private readonly string _name;

            public Name(string name) => _name = name;

            public override object Evaluate(ScriptExpression owner) => owner.Resolve(_name);
        }

        private sealed class Member : Node
        {
            private readonly Node _target;
            private readonly string _name;
            private readonly List<Node> _arguments;

            public Member(Node target, string name, List<Node> arguments)
            {
                _target = target;
                _name = name;
                _arguments = arguments;
            }

            public override object Evaluate(ScriptExpression owner)
            {
                // A null target ends the chain with null, so "Name.ToUpper()" on a missing value
                // yields null rather than failing.
                var target = _target.Evaluate(owner);
                if (target == null)
                    return null;
                var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
                // Without parentheses, a property is tried, then a field, both public instance
                // members matched ignoring case. If neither exists, the name is called as a method
                // with no arguments, so "Name.ToUpper" works like "Name.ToUpper()".
                if (_arguments == null)
                {
                    var property = target.GetType().GetProperty(_name, flags);
                    if (property != null)
                        return property.GetValue(target, null);
                    var field = target.GetType().GetField(_name, flags);
                    if (field != null)
                        return field.GetValue(target);
                }
                // Arguments are evaluated left to right, and number literals arrive as double; the
                // default binder then chooses the method from those argument types.
                var args = (_arguments ?? new List<Node>()).ConvertAll(a => a.Evaluate(owner)).ToArray();
                return target.GetType().InvokeMember(_name, flags | BindingFlags.InvokeMethod, null, target, args, CultureInfo.InvariantCulture);
            }
        }

        private sealed class Unary : Node
        {
            private readonly string _op;
            private readonly Node _operand;

            public Unary(string op, Node operand)
            {
                _op = op;
                _operand = operand;
            }

            public override object Evaluate(ScriptExpression owner)
            {
                var value = _operand.Evaluate(owner);
                // Unary minus always yields a double. The only other operator is Not, which
                // converts to bool, so Not of a number is true only for 0.
                if (_op == "-")
                    return -Convert.ToDouble(value, CultureInfo.InvariantCulture);
                return !Convert.ToBoolean(value, CultureInfo.InvariantCulture);
            }
        }

        private sealed class Binary : Node
        {
            private readonly string _op;
            private readonly Node _left;
            private readonly Node _right;

            public Binary(string op, Node left, Node right)
            {
                _op = op;
                _left = left;
                _right = right;
            }

            public override object Evaluate(ScriptExpression owner)
            {
                // DBNull from a data source becomes null before any operator sees it.
                var left = Normalize(_left.Evaluate(owner));
                var right = Normalize(_right.Evaluate(owner));
                // Mod arrives in the case it was written ("Mod", "MOD"), so operators are lowered
                // here; comparison operators fall through to Compare.
                switch (_op.ToLowerInvariant())
                {
                    case "&":
                        return Convert.ToString(left, CultureInfo.CurrentCulture) + Convert.ToString(right, CultureInfo.CurrentCulture);
                    case "+":
                        // + concatenates when either side is a string, so "A" + 1 gives "A1".
                        // Otherwise both sides are numbers, with null counting as 0, and the
                        // result is a double.
                        if (left is string || right is string)
                            return Convert.ToString(left, CultureInfo.CurrentCulture) + Convert.ToString(right, CultureInfo.CurrentCulture);
                        return Number(left) + Number(right);
                    case "-": return Number(left) - Number(right);
                    case "*": return Number(left) * Number(right);
                    // / and Mod work in double, so dividing by zero gives infinity or NaN rather
                    // than an exception.
                    case "/": return Number(left) / Number(right);
                    case "mod": return Number(left) % Number(right);
                    // Both operands are already evaluated before And or Or converts them to bool;
                    // neither side is skipped.
                    case "and": return Convert.ToBoolean(left) && Convert.ToBoolean(right);
                    case "or": return Convert.ToBoolean(left) || Convert.ToBoolean(right);
                    default:
                        int comparison = Compare(left, right);
                        switch (_op)
                        {
                            case "=": case "==": return comparison == 0;
                            case "<>": case "!=": return comparison != 0;
                            case "<": return comparison < 0;
                            case ">": return comparison > 0;
                            case "<=": return comparison <= 0;
                            // Only >= reaches this case, since the parser builds no other
                            // comparison operator.
                            default: return comparison >= 0;
                        }
                }
            }

            private static object Normalize(object value) => value is DBNull ? null : value;

            /// <summary>
            /// Null counts as 0; strings are parsed as numbers in the current culture.
            /// </summary>
            private static double Number(object value) => value == null ? 0 : Convert.ToDouble(value, CultureInfo.CurrentCulture);

            private static int Compare(object left, object right)
            {
                // Null is equal only to null and sorts below every other value.
                if (left == null || right == null)
                    return left == right ? 0 : left == null ? -1 : 1;
                // A string on either side makes both compare as text, ordinally and
                // case-sensitively, so "10" < "9" and "abc" <> "ABC".
                if (left is string || right is string)
                    return string.Compare(Convert.ToString(left, CultureInfo.CurrentCulture), Convert.ToString(right, CultureInfo.CurrentCulture), StringComparison.Ordinal);
                // Two dates compare as dates, a bool on either side compares as bools (False
                // before True), and everything else compares as doubles.
                if (left is DateTime l && right is DateTime r)
                    return l.CompareTo(r);
                if (left is bool || right is bool)
                    return Convert.ToBoolean(left).CompareTo(Convert.ToBoolean(right));
                return Number(left).CompareTo(Number(right));
            }
        }

        // Recursive descent over the tokens, lowest precedence first: Or, And, Not, comparison, &, + -, * / Mod, unary -.
        private sealed class Parser
        {
            /// <summary>
            /// Tokens come from Tokenize, and _pos is the index of the next unread one.
            /// </summary>
            private readonly List<string> _tokens;
            private readonly ScriptExpression _owner;
            private int _pos;

            public Parser(string text, ScriptExpression owner)
            {
                _tokens = Tokenize(text);
                _owner = owner;
            }

            public Node ParseAll()
            {
                var node = ParseOr();
                // Tokens left over after a full expression are an error. "a = b = c" fails at the
                // second "=" because a comparison takes only one operator.
                if (_pos < _tokens.Count)
                    throw new FormatException("Unexpected '" + _tokens[_pos] + "' in expression.");
                return node;
            }

            /// <summary>
            /// Past the end this is null, which no Accept matches.
            /// </summary>
            private string Peek => _pos < _tokens.Count ? _tokens[_pos] : null;

            private bool Accept(params string[] ops)
            {
                foreach (var op in ops)
                {
                    // Keywords match ignoring case, so "and", "AND" and "And" are the same
                    // operator.
                    if (string.Equals(Peek, op, StringComparison.OrdinalIgnoreCase))
                    {
                        _pos++;
                        return true;
                    }
                }
                return false;
            }

            private Node ParseOr()
            {
                var left = ParseAnd();
                while (Accept("Or", "||"))
                    left = new Binary("or", left, ParseAnd());
                return left;
            }

            private Node ParseAnd()
            {
                var left = ParseNot();
                while (Accept("And", "&&"))
                    left = new Binary("and", left, ParseNot());
                return left;
            }

            private Node ParseNot()
            {
                // Not sits below the comparisons, so "Not a = b" means Not (a = b).
                if (Accept("Not", "!"))
                    return new Unary("not", ParseNot());
                return ParseComparison();
            }

            private Node ParseComparison()
            {
                var left = ParseConcat();
                // The tokenizer already joins two-character operators, so each op here is compared
                // with a whole token.
                foreach (var op in new[] { "<=", ">=", "<>", "!=", "==", "=", "<", ">" })
                {
                    if (Accept(op))
                        return new Binary(op, left, ParseConcat());
                }
                return left;
            }

            private Node ParseConcat()
            {
                var left = ParseAdditive();
                while (Accept("&"))
                    left = new Binary("&", left, ParseAdditive());
                return left;
            }

            private Node ParseAdditive()
            {
                var left = ParseMultiplicative();
                while (true)
                {
                    // The token is read before Accept consumes it, so the node gets the operator
                    // actually written. The loop makes + and - left-associative, so "5 - 2 - 1"
                    // gives 2.
                    var op = Peek;
                    if (!Accept("+", "-"))
                        return left;
                    left = new Binary(op, left, ParseMultiplicative());
                }
            }

            private Node ParseMultiplicative()
            {
                var left = ParseUnary();
                while (true)
                {
                    var op = Peek;
                    if (!Accept("*", "/", "Mod", "%"))
                        return left;
                    // % is the same operator as Mod.
                    left = new Binary(op == "%" ? "mod" : op, left, ParseUnary());
                }
            }

            private Node ParseUnary()
            {
                // Unary minus binds tighter than * and / and can repeat, so "--2" is 2.
                if (Accept("-"))
                    return new Unary("-", ParseUnary());
                return ParsePostfix(ParsePrimary());
            }

            private Node ParsePrimary()
            {
                var token = Peek ?? throw new FormatException("The expression ends too soon.");
                _pos++;
                // A parenthesized expression restarts at the lowest precedence and needs its
                // closing ")".
                if (token == "(")
                {
                    var inner = ParseOr();
                    Expect(")");
                    return inner;
                }
                if (token.StartsWith("\"", StringComparison.Ordinal))
                    return new Constant(token.Substring(1, token.Length - 2).Replace("\"\"", "\""));
                if (char.IsDigit(token[0]) || token[0] == '.')
                    return new Constant(double.Parse(token, CultureInfo.InvariantCulture));
                switch (token.ToLowerInvariant())
                {
                    case "true": return new Constant(true);
                    case "false": return new Constant(false);
                    case "nothing":
                    case "null": return new Constant(null);
                }
                // What is left must be an identifier or a bracketed name; anything else, such as a
                // stray ")" or ",", is rejected here.
                if (!char.IsLetter(token[0]) && token[0] != '_' && token[0] != '[')
                    throw new FormatException("Unexpected '" + token + "' in expression.");
                // Brackets let names hold spaces, so "[Unit Price]" becomes the name Unit Price. A
                // name that is not a named item is recorded in Params, but not twice with the same
                // spelling.
                var name = token.Trim('[', ']');
                if (!_owner._namedItems.ContainsKey(name) && !_owner.Params.Contains(name))
                    _owner.Params.Add(name);
                return new Name(name);
            }

            private Node ParsePostfix(Node node)
            {
                // Member access chains left to right, as in "rpt.Name.ToUpper()"; whatever token
                // follows the dot is taken as the member name.
                while (Accept("."))
                {
                    var member = Peek ?? throw new FormatException("A member name is missing.");
                    _pos++;
                    List<Node> arguments = null;
                    // Arguments stay null without parentheses and become an empty list for "()".
                    // Member.Evaluate tries properties and fields only in the null case.
                    if (Accept("("))
                    {
                        arguments = new List<Node>();
                        if (!Accept(")"))
                        {
                            do
                                arguments.Add(ParseOr());
                            while (Accept(","));
                            Expect(")");
                        }
                    }
                    node = new Member(node, member, arguments);
                }
                return node;
            }

            private void Expect(string token)
            {
                if (!Accept(token))
                    throw new FormatException("'" + token + "' expected in expression.");
            }

            private static List<string> Tokenize(string text)
            {
                var tokens = new List<string>();
                int i = 0;
                while (i < text.Length)
                {
                    char c = text[i];
                    if (char.IsWhiteSpace(c))
                    {
                        i++;
                        continue;
                    }
                    int start = i;
                    if (c == '"')
                    {
                        i++;
                        // Inside a string, a doubled quote is stepped over as a pair (the ++i in
                        // the condition moves past the first one), so only a single quote ends the
                        // string. i then moves past that quote, and the token keeps both quotes.
                        while (i < text.Length && (text[i] != '"' || (i + 1 < text.Length && text[i + 1] == '"' && ++i > 0)))
                            i++;
                        i++;
                    }
                    else if (c == '[')
                    {
                        // A bracketed name runs to the next ']' and keeps its brackets in the
                        // token.
                        while (i < text.Length && text[i] != ']')
                            i++;
                        i++;
                    }
                    else if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
                    {
                        // Digits and dots form one number token, and a dot starts one only when a
                        // digit follows, so ".5" is a number while "rpt.Name" gives "rpt", "." and
                        // "Name".
                        while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
                            i++;
                    }
                    else if (char.IsLetter(c) || c == '_')
                    {
                        while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
                            i++;
                    }
                    else if (i + 1 < text.Length && Array.IndexOf(new[] { "<=", ">=", "<>", "!=", "==", "&&", "||" }, text.Substring(i, 2)) >= 0)
                    {
                        // Two-character operators are taken whole before the single-character
                        // fallback, so "<=" becomes one token.
                        i += 2;
                    }
                    else
                    {
                        // Any other character is a token of its own, including "(", "," and
                        // single-character operators.
                        i++;
                    }
                    // The bound on i keeps an unterminated string or bracket from reading past the
                    // end.
                    tokens.Add(text.Substring(start, Math.Min(i, text.Length) - start));
                }
                return tokens;
            }
        }
    }
}

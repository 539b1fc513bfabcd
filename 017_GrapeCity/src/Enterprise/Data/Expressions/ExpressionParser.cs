/*
 * Turns template expression text into an ExpressionNode tree by recursive descent, using one
 * string and a shared cursor that every read method advances. Each precedence level calls the next
 * tighter one: & binds loosest, then + and -, then * and /, then unary minus, then primary terms.
 * All the binary levels associate to the left, so 10 - 2 - 3 gives 5. Accept skips whitespace
 * before it looks, so spaces are allowed between tokens. Failures are FormatExceptions that quote
 * the text and the cursor position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GrapeCity.Enterprise.Data.Expressions
{
    /// <summary>
    /// Reads the expression language of report templates: string and number literals, True,
    /// False and Nothing, Fields!Name.Value, Parameters!Name.Value, Globals!Name, the operators
    /// &amp;, +, -, *, / with parentheses, and the functions of <see cref="ExpressionNode"/>.
    /// </summary>
    internal sealed class ExpressionParser
    {
        private readonly string _text;
        /// <summary>
        /// Index of the next unread character; it only ever moves forward.
        /// </summary>
        private int _pos;

        public ExpressionParser(string text)
        {
            _text = text;
        }

        public ExpressionNode Parse()
        {
            var node = ParseConcat();
            SkipSpaces();
            // Anything left over after a full expression, such as the ')' in "1)", is an error, so
            // a valid prefix cannot parse on its own.
            if (_pos < _text.Length)
                throw Error("unexpected '" + _text[_pos] + "'");
            return node;
        }

        private ExpressionNode ParseConcat()
        {
            var left = ParseAdditive();
            while (Accept('&'))
                left = ExpressionNode.Binary('&', left, ParseAdditive());
            return left;
        }

        private ExpressionNode ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (true)
            {
                if (Accept('+'))
                    left = ExpressionNode.Binary('+', left, ParseMultiplicative());
                else if (Accept('-'))
                    left = ExpressionNode.Binary('-', left, ParseMultiplicative());
                else
                    return left;
            }
        }

        private ExpressionNode ParseMultiplicative()
        {
            var left = ParseUnary();
            while (true)
            {
                if (Accept('*'))
                    left = ExpressionNode.Binary('*', left, ParseUnary());
                else if (Accept('/'))
                    left = ExpressionNode.Binary('/', left, ParseUnary());
                else
                    return left;
            }
        }

        private ExpressionNode ParseUnary()
        {
            // Negation is built as 0 - operand, and the recursion allows --5, which gives 5.
            if (Accept('-'))
                return ExpressionNode.Binary('-', ExpressionNode.Constant(0m), ParseUnary());
            return ParsePrimary();
        }

        private ExpressionNode ParsePrimary()
        {
            SkipSpaces();
            if (_pos >= _text.Length)
                throw Error("unexpected end");
            var c = _text[_pos];
            if (c == '(')
            {
                _pos++;
                // Parentheses restart at the loosest level, so (1 + 2) * 3 gives 9.
                var inner = ParseConcat();
                Expect(')');
                return inner;
            }
            if (c == '"')
                return ExpressionNode.Constant(ReadString());
            // A leading dot also starts a number, so .5 reads as 0.5; numbers carry no sign, which
            // ParseUnary supplies.
            if (char.IsDigit(c) || c == '.')
                return ExpressionNode.Constant(ReadNumber());
            if (!char.IsLetter(c) && c != '_')
                throw Error("unexpected '" + c + "'");

            var name = ReadName();
            // In Collection!Member, any part after a dot is read and dropped, so
            // Fields!Amount.Value and Fields!Amount both read the field Amount; collection names
            // ignore case.
            if (Accept('!'))
            {
                var member = ReadName();
                if (Accept('.'))
                    ReadName();
                switch (name.ToLowerInvariant())
                {
                    case "fields": return ExpressionNode.Field(member);
                    case "parameters": return ExpressionNode.Parameter(member);
                    case "globals": return ExpressionNode.Global(member);
                    default: throw Error("unknown collection " + name);
                }
            }
            // A name followed by '(' is a function call: Name() has no arguments, and each
            // argument is a full expression that ends at a comma or ')'.
            if (Accept('('))
            {
                var args = new List<ExpressionNode>();
                if (!Accept(')'))
                {
                    do
                    {
                        args.Add(ParseConcat());
                    } while (Accept(','));
                    Expect(')');
                }
                // Call checks the function name here, at parse time.
                return ExpressionNode.Call(name, args);
            }
            // A bare name must be one of these constants, in any case.
            switch (name.ToLowerInvariant())
            {
                case "true": return ExpressionNode.Constant(true);
                case "false": return ExpressionNode.Constant(false);
                case "nothing": return ExpressionNode.Constant(null);
                default: throw Error("unknown name " + name);
            }
        }

        private string ReadString()
        {
            var sb = new StringBuilder();
            // Steps over the opening quote that ParsePrimary saw.
            _pos++;
            while (true)
            {
                if (_pos >= _text.Length)
                    throw Error("unterminated string");
                var c = _text[_pos++];
                if (c == '"')
                {
                    // A doubled quote stands for one quote inside the string.
                    if (_pos < _text.Length && _text[_pos] == '"')
                    {
                        // So the literal "say ""hi""" yields say "hi".
                        sb.Append('"');
                        _pos++;
                        continue;
                    }
                    return sb.ToString();
                }
                sb.Append(c);
            }
        }

        private decimal ReadNumber()
        {
            var start = _pos;
            // Takes digits and dots greedily, and the text is then parsed with the invariant
            // culture, so the decimal separator is always a dot.
            while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
                _pos++;
            return decimal.Parse(_text.Substring(start, _pos - start), CultureInfo.InvariantCulture);
        }

        private string ReadName()
        {
            SkipSpaces();
            var start = _pos;
            while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_'))
                _pos++;
            // Fails when no name character follows, as with Fields! at the end of the text.
            if (start == _pos)
                throw Error("name expected");
            return _text.Substring(start, _pos - start);
        }

        /// <summary>
        /// Skips whitespace first and consumes the character only when it matches; on a miss the
        /// cursor stays after the spaces.
        /// </summary>
        private bool Accept(char c)
        {
            SkipSpaces();
            if (_pos < _text.Length && _text[_pos] == c)
            {
                _pos++;
                return true;
            }
            return false;
        }

        private void Expect(char c)
        {
            if (!Accept(c))
                throw Error("'" + c + "' expected");
        }

        private void SkipSpaces()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
                _pos++;
        }

        /// <summary>
        /// The message shows the text after an equals sign, and the 0-based cursor position at the
        /// moment of failure.
        /// </summary>
        private FormatException Error(string message) => new FormatException("Expression \"=" + _text + "\": " + message + " at " + _pos);
    }
}

/*
 * Evaluates arithmetic formulas over rows of argument values. SetName stores each formula's text
 * at its index, and Commit parses every stored text into a delegate. GetValues runs the delegate
 * at an index on one row of arguments. Release drops the delegates, so Commit must run again
 * before further evaluation. The nested Parser is recursive descent with one method per precedence
 * level: Sum (lowest), then Product, Power and Unary. Each method returns a delegate that closes
 * over its operands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GrapeCity.ActiveReports.Chart;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Computes formulas written in VB's arithmetic: numbers, the arguments by their placeholders,
	/// + - * / ^, signs and parentheses. Formulas are registered by index, parsed on Commit and
	/// dropped on Release.
	/// </summary>
	internal sealed class VbFormulaEngine : FormulaEngine
	{
		private readonly CalcEngines calcEngine;
		private readonly List<string> texts = new List<string>();
		/// <summary>
		/// Null until Commit, and null again after Release.
		/// </summary>
		private List<Func<object[], double>> formulas;
		private int currentIndex;

		public VbFormulaEngine(CalcEngines calcEngine)
		{
			this.calcEngine = calcEngine;
		}

		public override void Commit()
		{
			formulas = new List<Func<object[], double>>();
			foreach (string text in texts)
				formulas.Add(new Parser(text).Parse());
		}

		public override void Release()
		{
			formulas = null;
		}

		public override int GetCount()
		{
			return texts.Count;
		}

		public override void SetIndex(int index)
		{
			currentIndex = index;
		}

		public override void SetName(int index, string name)
		{
			// Pads with nulls so a name can be set at any index. A null text parses as empty and
			// makes Commit throw.
			while (texts.Count <= index)
				texts.Add(null);
			texts[index] = name;
		}

		/// <summary>The formula's value for the arguments; null when an argument it reads is null.</summary>
		public override void GetValues(int index, object[] arguments, out object result)
		{
			// A null argument makes the delegate throw NullReferenceException, which is turned
			// here into a null result. A call made while formulas is null gets the same result.
			// The InvalidOperationException thrown for an unknown name passes through.
			try
			{
				result = formulas[index](arguments);
			}
			catch (NullReferenceException)
			{
				result = null;
			}
		}

		/// <summary>The placeholder an argument stands under in a formula's text.</summary>
		internal static string Placeholder(int index)
		{
			return string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(14610), index);
		}

		private sealed class Parser
		{
			private readonly string text;
			private int position;

			public Parser(string text)
			{
				this.text = text ?? string.Empty;
			}

			public Func<object[], double> Parse()
			{
				// Text left over after the whole expression, such as an unmatched ')', is reported
				// as an error at its position.
				Func<object[], double> result = Sum();
				Skip();
				if (position < text.Length)
					throw Error();
				return result;
			}

			private Func<object[], double> Sum()
			{
				Func<object[], double> left = Product();
				while (true)
				{
					Skip();
					if (Take('+')) { var a = left; var b = Product(); left = args => a(args) + b(args); }
					else if (Take('-')) { var a = left; var b = Product(); left = args => a(args) - b(args); }
					else return left;
				}
			}

			private Func<object[], double> Product()
			{
				Func<object[], double> left = Power();
				while (true)
				{
					Skip();
					if (Take('*')) { var a = left; var b = Power(); left = args => a(args) * b(args); }
					else if (Take('/')) { var a = left; var b = Power(); left = args => a(args) / b(args); }
					else return left;
				}
			}

			private Func<object[], double> Power()
			{
				Func<object[], double> left = Unary();
				Skip();
				// Recursing into Power makes ^ right-associative, so 2^3^2 is 2^9 = 512.
				if (Take('^'))
				{
					var a = left;
					var b = Power();
					left = args => Math.Pow(a(args), b(args));
				}
				return left;
			}

			/// <summary>
			/// Signs are taken here, below Power, so -2^2 parses as (-2)^2 = 4.
			/// </summary>
			private Func<object[], double> Unary()
			{
				Skip();
				if (Take('-')) { var a = Unary(); return args => -a(args); }
				if (Take('+'))
					return Unary();
				if (Take('('))
				{
					var inner = Sum();
					Skip();
					if (!Take(')'))
						throw Error();
					return inner;
				}
				int start = position;
				if (position < text.Length && (char.IsDigit(text[position]) || text[position] == '.'))
				{
					while (position < text.Length && (char.IsDigit(text[position]) || text[position] == '.' || text[position] == 'E' || text[position] == 'e'))
						position++;
					// The number is parsed once and captured, so evaluation does no parsing.
					double value = double.Parse(text.Substring(start, position - start), CultureInfo.InvariantCulture);
					return args => value;
				}
				// Names may hold letters, digits, underscores and braces. They are resolved only
				// when the delegate runs, by comparing the name with each argument's placeholder.
				while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_' || text[position] == '{' || text[position] == '}'))
					position++;
				string name = text.Substring(start, position - start);
				if (name.Length == 0)
					throw Error();
				return args =>
				{
					for (int i = 0; i < args.Length; i++)
						if (Placeholder(i) == name)
							return Convert.ToDouble(args[i] ?? throw new NullReferenceException(), CultureInfo.InvariantCulture);
					throw new InvalidOperationException(name);
				};
			}

			private void Skip()
			{
				while (position < text.Length && char.IsWhiteSpace(text[position]))
					position++;
			}

			private bool Take(char c)
			{
				if (position < text.Length && text[position] == c)
				{
					position++;
					return true;
				}
				return false;
			}

			private Exception Error()
			{
				return new GrapeCity.ActiveReports.Chart.Parser.ParserException(new GrapeCity.ActiveReports.Chart.Parser.ParseFailure(position, text));
			}
		}
	}
}

using GrapeCity.ActiveReports.Internal;

namespace DDCssLib
{
	/// <summary>
	/// A named rule of a style sheet ("Normal", "Heading1", ...). Unlike the style of a control, whose class name is
	/// that of its parent rule, a rule's class name is its own.
	/// </summary>
	internal sealed class StyleSheetRule : CssStyleRule, IStyleSheetRule
	{
		private string _className;

		public StyleSheetRule(string className)
		{
			_className = className;
		}

		public new string ClassName
		{
			get => _className;
			set => _className = value;
		}
	}
}

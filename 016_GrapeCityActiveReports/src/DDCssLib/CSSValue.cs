using System;
using System.Drawing;
using System.Globalization;

namespace DDCssLib
{
	/// <summary>
	/// One value of a CSS declaration: a text, a keyword (an enumerated value), a color or a length.
	/// </summary>
	internal sealed class CSSValue
	{
		private readonly string _text;
		private readonly float _number;
		private readonly Color _color;

		/// <summary>A color, written as <paramref name="text"/> (a name or #RRGGBB).</summary>
		public CSSValue(eCSSUnit unit, Color color, string text)
		{
			Unit = unit;
			_color = color;
			_text = text;
		}

		/// <summary>A text, such as a font family.</summary>
		public CSSValue(string text, eCSSUnit unit)
		{
			Unit = unit;
			_text = text;
		}

		/// <summary>A number in a unit, such as a font size.</summary>
		public CSSValue(float number, eCSSUnit unit)
		{
			Unit = unit;
			_number = number;
		}

		/// <summary>An enumerated value, written as its number.</summary>
		public CSSValue(int number, eCSSUnit unit)
			: this(number, null)
		{
			Unit = unit;
		}

		/// <summary>An enumerated value, written as its keyword.</summary>
		public CSSValue(int number, string keyword)
		{
			Unit = eCSSUnit.Enumerated;
			_number = number;
			_text = keyword;
		}

		public eCSSUnit Unit { get; private set; }

		public string GetStringValue() => _text ?? ToString();

		public int GetIntValue() => (int)_number;

		public float GetFloatValue() => _number;

		public Color GetColorValue() => _color;

		/// <summary>
		/// The value as CSS text.
		/// </summary>
		public override string ToString()
		{
			switch (Unit)
			{
				case eCSSUnit.Color_Hex:
					return _text ?? ColorTranslator.ToHtml(_color);
				case eCSSUnit.String:
					return _text ?? string.Empty;
				case eCSSUnit.Enumerated:
					return _text ?? GetIntValue().ToString(CultureInfo.InvariantCulture);
				default:
					return _number.ToString(CultureInfo.InvariantCulture) + UnitSuffix(Unit);
			}
		}

		internal static string UnitSuffix(eCSSUnit unit)
		{
			switch (unit)
			{
				case eCSSUnit.Point: return "pt";
				case eCSSUnit.Pixel: return "px";
				case eCSSUnit.Inch: return "in";
				case eCSSUnit.Centimeter: return "cm";
				case eCSSUnit.Millimeter: return "mm";
				case eCSSUnit.Pica: return "pc";
				case eCSSUnit.Percent: return "%";
				case eCSSUnit.Em: return "em";
				default: return string.Empty;
			}
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace DDCssLib
{
	/// <summary>
	/// The properties of a CSS declaration block with their values, in the order they were given.
	/// </summary>
	internal sealed class CSSDeclaration
	{
		private readonly Dictionary<eCSSProperty, CSSValue> _values = new Dictionary<eCSSProperty, CSSValue>();

		/// <summary>
		/// The properties in the order they were given (boxed <see cref="eCSSProperty"/> values).
		/// </summary>
		public ArrayList m_alOrder = new ArrayList();

		/// <summary>
		/// Removes every property.
		/// </summary>
		public void Reset()
		{
			_values.Clear();
			m_alOrder.Clear();
		}

		/// <summary>
		/// Sets the value of a property; a property given again keeps its first place.
		/// </summary>
		public void AppendValue(eCSSProperty property, CSSValue value)
		{
			if (!_values.ContainsKey(property))
				m_alOrder.Add(property);
			_values[property] = value;
		}

		/// <summary>
		/// Gets the value of a property, or null.
		/// </summary>
		public CSSValue GetValue(eCSSProperty property)
		{
			return _values.TryGetValue(property, out var value) ? value : null;
		}

		/// <summary>
		/// Removes a property, given as its <see cref="eCSSProperty"/> number.
		/// </summary>
		public void Remove(int property)
		{
			if (_values.Remove((eCSSProperty)property))
				m_alOrder.Remove((eCSSProperty)property);
		}

		/// <summary>
		/// The declaration block as CSS text, such as "font-size: 10pt; color: Red".
		/// </summary>
		public override string ToString()
		{
			var text = new StringBuilder();
			foreach (eCSSProperty property in m_alOrder)
			{
				if (text.Length > 0)
					text.Append("; ");
				text.Append(PropertyName(property)).Append(": ").Append(_values[property]);
			}
			return text.ToString();
		}

		/// <summary>
		/// The CSS name of a property: "Font_size" is "font-size".
		/// </summary>
		public static string PropertyName(eCSSProperty property)
		{
			return property.ToString().Replace('_', '-').ToLowerInvariant();
		}
	}
}
